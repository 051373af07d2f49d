namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsMM
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.LinkButton lnkViewTdetails;

        protected global::System.Web.UI.WebControls.Label lbldatefrom;

        protected global::System.Web.UI.WebControls.TextBox rpttxtDateFrom;

        protected global::System.Web.UI.WebControls.ImageButton rptImgBtnDateFrom;

        protected global::AjaxControlToolkit.CalendarExtender rptCalendarExtender1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredPaymentDateFrom;

        protected global::System.Web.UI.WebControls.Label Ladateto0;

        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoter;

        protected global::System.Web.UI.WebControls.TextBox SearchTransporter;

        protected global::System.Web.UI.WebControls.Button btnDPTsearch;

        protected global::System.Web.UI.WebControls.Button btnRunReport;

        protected global::System.Web.UI.WebControls.Button btnDownloadPdf;

        protected global::System.Web.UI.WebControls.Button btnDExcel;

        protected global::System.Web.UI.WebControls.GridView GridPaymentReport;

        protected global::System.Web.UI.WebControls.Label lbldt;
    }
}
