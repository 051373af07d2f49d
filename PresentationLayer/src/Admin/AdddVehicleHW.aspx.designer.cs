namespace PresentationLayer.Admin
{
    public partial class AdddVehicleHW
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlCargo;
        protected global::System.Web.UI.WebControls.TextBox txtVH;
        protected global::System.Web.UI.WebControls.TextBox txtVW;
    }
}
