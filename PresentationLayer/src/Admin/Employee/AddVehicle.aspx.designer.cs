namespace PresentationLayer.Admin.Employee
{
    public partial class AddVehicle
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtVeh;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVeh;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
