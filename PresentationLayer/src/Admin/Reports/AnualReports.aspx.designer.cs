namespace PresentationLayer.Admin.Reports
{
    public partial class AnualReports
    {
        protected global::System.Web.UI.UpdatePanel upReportDaily;

        protected global::System.Web.UI.WebControls.DropDownList ddlYear;

        protected global::System.Web.UI.WebControls.DropDownList ddlMonth;

        protected global::System.Web.UI.WebControls.GridView gvDaily;

        protected global::System.Web.UI.WebControls.GridView gvMonthly;

        protected global::System.Web.UI.WebControls.Button btnShow;

        protected global::System.Web.UI.WebControls.Button btnExport;
    }
}
