namespace PresentationLayer.Admin.Employee
{
    public partial class OptReports1
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDailyTransactCategory;
        protected global::System.Web.UI.WebControls.DropDownList DropDownDailyTransaction;
        protected global::System.Web.UI.WebControls.GridView GVDailyTransaction;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.Label lbldalyt;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox rpttxtdtDateFrom;
        protected global::System.Web.UI.WebControls.TextBox rpttxtdtDateTo;
        protected global::System.Web.UI.WebControls.TextBox txtDailyTransaction;
    }
}
