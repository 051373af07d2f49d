namespace PresentationLayer.Admin
{
    public partial class AddFees
    {
        protected global::System.Web.UI.WebControls.TextBox txtDays;
    }
}
