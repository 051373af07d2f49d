namespace PresentationLayer.Admin
{
    public partial class Trans
    {
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
