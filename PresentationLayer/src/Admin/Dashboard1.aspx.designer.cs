namespace PresentationLayer.Admin
{
    public partial class Dashboard1
    {
        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
