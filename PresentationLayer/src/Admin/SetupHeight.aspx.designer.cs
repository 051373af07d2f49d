namespace PresentationLayer.Admin
{
    public partial class SetupHeight
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvHeight;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revHeight;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
