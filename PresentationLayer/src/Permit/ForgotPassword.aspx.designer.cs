namespace PresentationLayer.Permit
{
    public partial class ForgotPassword
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revEmail;
        protected global::System.Web.UI.WebControls.Button btnReg;
    }
}
