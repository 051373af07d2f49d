namespace PresentationLayer.Admin
{
    public partial class SetupAxles
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblCargo;

        protected global::System.Web.UI.WebControls.DropDownList ddlCargo;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCargo;

        protected global::System.Web.UI.WebControls.TextBox txtAC;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAC;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revAC;

        protected global::System.Web.UI.WebControls.TextBox txtNA;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNA;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNA;

        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;

        protected global::System.Web.UI.WebControls.TextBox txtGVM;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvGVM;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revGVM;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnUpdate;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
