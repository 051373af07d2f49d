namespace PresentationLayer.Admin
{
    public partial class UpdateVehicleHW
    {
        protected global::System.Web.UI.WebControls.Label lblCargo1;
        protected global::System.Web.UI.WebControls.TextBox txtVH;
        protected global::System.Web.UI.WebControls.TextBox txtVW;
    }
}
