namespace PresentationLayer.Permit
{
    public partial class Inbox_old
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
