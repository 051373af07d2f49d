namespace PresentationLayer.Admin
{
    public partial class SetupPermitV
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVehicle;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnum;
        protected global::System.Web.UI.WebControls.TextBox txtNR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNR;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNR;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
