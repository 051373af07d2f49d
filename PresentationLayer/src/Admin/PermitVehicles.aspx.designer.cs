namespace PresentationLayer.Admin
{
    public partial class PermitVehicles
    {
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
