namespace PresentationLayer.Admin
{
    public partial class Surcharges
    {
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
