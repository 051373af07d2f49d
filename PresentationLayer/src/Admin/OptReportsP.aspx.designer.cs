namespace PresentationLayer.Admin
{
    public partial class OptReportsP
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkViewOTdetails;
        protected global::System.Web.UI.WebControls.Label lblMonthlydtfrom;
        protected global::System.Web.UI.WebControls.TextBox rpttxtMFroma;
        protected global::System.Web.UI.WebControls.ImageButton rptImgBtnMFroma;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender3a;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.Label lblMonthlydtTo;
        protected global::System.Web.UI.WebControls.TextBox rpttxtMToa;
        protected global::System.Web.UI.WebControls.ImageButton rptImgBtnMToa;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender4a;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.Label lblAnnualTrans;
        protected global::System.Web.UI.WebControls.DropDownList DropAnnualTrans;
        protected global::System.Web.UI.WebControls.TextBox txtAnnualTrans;
        protected global::System.Web.UI.WebControls.Button btnARTsearch;
        protected global::System.Web.UI.WebControls.Label lblannual;
        protected global::System.Web.UI.WebControls.Button btnAnnualReport;
        protected global::System.Web.UI.WebControls.Button btnDownloadAnnualReport;
        protected global::System.Web.UI.WebControls.Button btnANExcel;
        protected global::System.Web.UI.WebControls.GridView GvAnnual;
    }
}
