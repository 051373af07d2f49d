namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard1
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
