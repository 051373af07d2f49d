namespace PresentationLayer.Admin
{
    public partial class SetupActivity
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.TextBox txtaname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvname;
        protected global::System.Web.UI.WebControls.DropDownList ddlmodule;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvmodule;
        protected global::System.Web.UI.WebControls.RadioButtonList rbStatus;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
