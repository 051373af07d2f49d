namespace PresentationLayer.Admin.Employee
{
    public partial class SetupDesignation
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtVeh;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVeh;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnum;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnUpdate;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
