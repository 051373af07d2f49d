namespace PresentationLayer.Admin
{
    public partial class UpdatePermitVehicle
    {
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.Label lblNR;
    }
}
