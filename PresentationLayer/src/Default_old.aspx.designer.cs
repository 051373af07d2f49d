namespace PresentationLayer
{
    public partial class Default_old
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.TextBox txtPwd;

        protected global::System.Web.UI.WebControls.LinkButton lnkBtnForget;

        protected global::System.Web.UI.WebControls.LinkButton lnkBtnRegister;

        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
