namespace PresentationLayer.Admin
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.TextBox txtCurrent;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCurrent;
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPass;
        protected global::System.Web.UI.WebControls.TextBox txtConfirm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvConfirm;
        protected global::System.Web.UI.WebControls.CompareValidator cvConfirm;
        protected global::System.Web.UI.WebControls.Button btnReg;
    }
}
