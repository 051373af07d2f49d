namespace PresentationLayer.Admin
{
    public partial class AddVehicle
    {
        protected global::System.Web.UI.WebControls.TextBox txtVeh;
    }
}
