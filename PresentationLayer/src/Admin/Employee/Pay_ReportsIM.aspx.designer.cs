namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsIM
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoterInvoice;
        protected global::System.Web.UI.WebControls.GridView GridViewInvoice;
        protected global::System.Web.UI.WebControls.TextBox SearchTransporterInvoice;
        protected global::System.Web.UI.WebControls.TextBox invoicetxtDateFrom;
        protected global::System.Web.UI.WebControls.Label lbldesi;
    }
}
