namespace PresentationLayer.Admin
{
    public partial class AddSurcharge
    {
        protected global::System.Web.UI.WebControls.TextBox txtDays;
    }
}
