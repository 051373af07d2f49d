namespace PresentationLayer.Admin.Employee
{
    public partial class Inbox
    {
        protected global::System.Web.UI.WebControls.GridView gvPermit;

        protected global::System.Web.UI.WebControls.Label lbldesi;
    }
}
