namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_Reports1
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoter;
        protected global::System.Web.UI.WebControls.GridView GridPaymentReport;
        protected global::System.Web.UI.WebControls.TextBox SearchTransporter;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.Label lbldt;
        protected global::System.Web.UI.WebControls.TextBox rpttxtDateFrom;
        protected global::System.Web.UI.WebControls.TextBox rpttxtDateTo;
    }
}
