namespace PresentationLayer.Permit
{
    public partial class ConfirmActivate
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
    }
}
