namespace PresentationLayer.Admin.Employee
{
    public partial class AppStatus
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lblaps;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
