namespace PresentationLayer.Admin
{
    public partial class Pay_ReportsI1
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkViewTdetails;

        protected global::System.Web.UI.WebControls.Label invoicelbldatefrom;

        protected global::System.Web.UI.WebControls.TextBox invoicetxtDateFrom;

        protected global::System.Web.UI.WebControls.ImageButton invoiceImgBtnDateFrom;

        protected global::AjaxControlToolkit.CalendarExtender invoiceCalendarExtender1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;

        protected global::System.Web.UI.WebControls.Label invoicelbldateto;

        protected global::System.Web.UI.WebControls.TextBox invoicetxtDateTo;

        protected global::System.Web.UI.WebControls.ImageButton invoiceImgBtnDateTo;

        protected global::AjaxControlToolkit.CalendarExtender invoiceCalendarExtender2;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;

        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;

        protected global::System.Web.UI.WebControls.Label Ladateto2;

        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoterInvoice;

        protected global::System.Web.UI.WebControls.TextBox SearchTransporterInvoice;

        protected global::System.Web.UI.WebControls.Button btnIPTsearch;

        protected global::System.Web.UI.WebControls.Button BtnRunInvoice;

        protected global::System.Web.UI.WebControls.Button btnDonloadinvoice;

        protected global::System.Web.UI.WebControls.Button btnIExcel;

        protected global::System.Web.UI.WebControls.GridView GridViewInvoice;
    }
}
