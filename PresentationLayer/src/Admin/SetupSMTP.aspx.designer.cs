namespace PresentationLayer.Admin
{
    public partial class SetupSMTP
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList rblSSL;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfSSL;
        protected global::System.Web.UI.WebControls.TextBox txtAdd;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAdd;
        protected global::System.Web.UI.WebControls.TextBox txtPort;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPort;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revPort;
        protected global::System.Web.UI.WebControls.TextBox txtUname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvUname;
        protected global::System.Web.UI.WebControls.TextBox txtPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPass;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
