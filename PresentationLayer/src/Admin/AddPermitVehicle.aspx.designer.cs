namespace PresentationLayer.Admin
{
    public partial class AddPermitVehicle
    {
        protected global::System.Web.UI.WebControls.TextBox txtVehicle;
        protected global::System.Web.UI.WebControls.TextBox txtNR;
    }
}
