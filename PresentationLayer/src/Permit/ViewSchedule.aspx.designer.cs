namespace PresentationLayer.Permit
{
    public partial class ViewSchedule
    {
        protected global::System.Web.UI.UpdatePanel upAssignUser;
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblsches;
        protected global::System.Web.UI.WebControls.Label lblsch;
        protected global::System.Web.UI.WebControls.Label lblApp;
        protected global::System.Web.UI.WebControls.Label lblFDate;
        protected global::System.Web.UI.WebControls.Label lblFrom;
        protected global::System.Web.UI.WebControls.Label lblTo;
        protected global::System.Web.UI.WebControls.Label lblTFrom;
        protected global::System.Web.UI.WebControls.Label lblTTo;
        protected global::System.Web.UI.WebControls.Label lblDistance;
        protected global::System.Web.UI.WebControls.Label lblPlace;
    }
}
