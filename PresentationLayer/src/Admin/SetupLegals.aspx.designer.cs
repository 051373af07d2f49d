namespace PresentationLayer.Admin
{
    public partial class SetupLegals
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.DropDownList ddlCargo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCargo;
        protected global::System.Web.UI.WebControls.TextBox txtLength;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator13;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtWidth;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator15;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator17;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
