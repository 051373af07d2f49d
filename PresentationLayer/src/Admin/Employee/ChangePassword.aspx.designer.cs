namespace PresentationLayer.Admin.Employee {
    public partial class ChangePassword {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trexpire;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtCurrent;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCurrent;
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPass;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revPass;
        protected global::System.Web.UI.WebControls.TextBox txtConfirm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvConfirm;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revConfirm;
        protected global::System.Web.UI.WebControls.CompareValidator cvConfirm;
        protected global::System.Web.UI.WebControls.Button btnReg;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
