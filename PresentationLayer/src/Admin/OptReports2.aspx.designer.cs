namespace PresentationLayer.Admin
{
    public partial class OptReports2
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkViewOTdetails;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.DropDownList DropDailyTransactCategory;
        protected global::System.Web.UI.WebControls.Label lblDoprRpr;
        protected global::System.Web.UI.WebControls.TextBox rpttxtdtDateFrom;
        protected global::System.Web.UI.WebControls.ImageButton rptImgBtndtDateFrom;
        protected global::AjaxControlToolkit.CalendarExtender rptdtCalendarExtender1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.Label Ladateto;
        protected global::System.Web.UI.WebControls.TextBox rpttxtdtDateTo;
        protected global::System.Web.UI.WebControls.ImageButton rptImgBtndtDateTo;
        protected global::AjaxControlToolkit.CalendarExtender rptdtCalendarExtender2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.CompareValidator cmpval1;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.DropDownList DropDownDailyTransaction;
        protected global::System.Web.UI.WebControls.TextBox txtDailyTransaction;
        protected global::System.Web.UI.WebControls.Button btnDTTsearch;
        protected global::System.Web.UI.WebControls.Button btndtRunReport;
        protected global::System.Web.UI.WebControls.Button btndtDownloadPdf;
        protected global::System.Web.UI.WebControls.Button btnDExcel;
        protected global::System.Web.UI.WebControls.Label lbldalyt;
        protected global::System.Web.UI.WebControls.GridView GVDailyTransaction;
    }
}
