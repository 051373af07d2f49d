namespace PresentationLayer.Admin.Employee
{
    public partial class SetupOverHang
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtRight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDept;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnum;
        protected global::System.Web.UI.WebControls.TextBox txtLeft;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtWall;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
