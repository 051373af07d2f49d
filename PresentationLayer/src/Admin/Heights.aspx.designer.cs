namespace PresentationLayer.Admin
{
    public partial class Heights
    {
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
