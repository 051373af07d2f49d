namespace PresentationLayer.Admin
{
    public partial class AddDays
    {
        protected global::System.Web.UI.WebControls.TextBox txtDays;
    }
}
