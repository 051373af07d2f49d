namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsI1
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoterInvoice;
        protected global::System.Web.UI.WebControls.GridView GridViewInvoice;
        protected global::System.Web.UI.WebControls.TextBox SearchTransporterInvoice;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.TextBox invoicetxtDateFrom;
        protected global::System.Web.UI.WebControls.TextBox invoicetxtDateTo;
        protected global::System.Web.UI.WebControls.Label lbldesi;
    }
}
