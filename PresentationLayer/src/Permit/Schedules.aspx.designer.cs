namespace PresentationLayer.Permit
{
    public partial class Schedules
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblsches;
        protected global::System.Web.UI.WebControls.Label lblsch;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
