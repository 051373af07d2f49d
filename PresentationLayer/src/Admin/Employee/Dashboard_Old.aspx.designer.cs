namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard_Old
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.DataVisualization.Charting.Chart chEmp;

        protected global::System.Web.UI.WebControls.Label lblinc;

        protected global::System.Web.UI.WebControls.Label lblout;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell tddse;

        protected global::System.Web.UI.WebControls.Label lblpi;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell lbltdwpi;

        protected global::System.Web.UI.WebControls.Label lblwpi;
    }
}
