namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Button btnTrans;

        protected global::System.Web.UI.WebControls.Button btnControl;

        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
