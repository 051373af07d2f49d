namespace PresentationLayer.Admin.Employee
{
    public partial class UpdatePermitVehicle
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.LinkButton lnkecat;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVehicle;
        protected global::System.Web.UI.WebControls.Label lblNR;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
