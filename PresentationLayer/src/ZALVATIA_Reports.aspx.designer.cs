namespace PresentationLayer
{
    public partial class ZALVATIA_Reports
    {
        protected global::System.Web.UI.UpdatePanel upDefault;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;

        protected global::System.Web.UI.WebControls.TextBox txtPwd;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPwd;

        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
