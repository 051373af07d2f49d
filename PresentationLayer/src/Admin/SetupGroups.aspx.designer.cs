namespace PresentationLayer.Admin
{
    public partial class SetupGroups
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.TextBox txtDept;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDept;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnum;

        protected global::System.Web.UI.WebControls.TextBox txtDesc;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnUpdate;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
