namespace PresentationLayer.Admin
{
    public partial class PermitVehiclesHW
    {
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
