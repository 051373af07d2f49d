namespace PresentationLayer.Admin.Reports
{
    public partial class ReportsAll
    {
        protected global::System.Web.UI.UpdatePanel upReportDaily;

        protected global::System.Web.UI.WebControls.DropDownList ddlReports;

        protected global::System.Web.UI.WebControls.GridView gvInvoice;

        protected global::System.Web.UI.WebControls.GridView gvdtr;

        protected global::System.Web.UI.WebControls.GridView gvabn;

        protected global::System.Web.UI.WebControls.GridView gvdrp;

        protected global::System.Web.UI.WebControls.Button btnShow;

        protected global::System.Web.UI.WebControls.Button btnExport;
    }
}
