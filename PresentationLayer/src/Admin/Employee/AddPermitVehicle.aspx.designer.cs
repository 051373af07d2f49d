namespace PresentationLayer.Admin.Employee
{
    public partial class AddPermitVehicle
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVehicle;
        protected global::System.Web.UI.WebControls.TextBox txtNR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNR;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNR;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
