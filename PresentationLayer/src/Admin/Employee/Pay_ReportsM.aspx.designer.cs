namespace PresentationLayer.Admin.Employee
{
    public partial class Pay_ReportsM
    {
        protected global::System.Web.UI.WebControls.DropDownList DropDownTranspoterMonthly;
        protected global::System.Web.UI.WebControls.GridView GridViewMonthly;
        protected global::System.Web.UI.WebControls.TextBox SearchTransporterMonthly;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.Label lblmon;
        protected global::System.Web.UI.WebControls.TextBox rpttxtMFrom;
        protected global::System.Web.UI.WebControls.TextBox rpttxtMTo;
    }
}
