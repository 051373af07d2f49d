namespace PresentationLayer.Admin {
    public partial class ActEmail {
        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
