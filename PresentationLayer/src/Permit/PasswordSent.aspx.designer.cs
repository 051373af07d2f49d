namespace PresentationLayer.Permit
{
    public partial class PasswordSent
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.Label lbldesi;
    }
}
