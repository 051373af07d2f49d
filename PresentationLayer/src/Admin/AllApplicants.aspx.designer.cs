namespace PresentationLayer.Admin
{
    public partial class AllApplicants
    {
        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
