namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard_DSE
    {
        protected global::System.Web.UI.WebControls.Button btnControl;

        protected global::System.Web.UI.WebControls.GridView gvPermit;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Button btnDay;

        protected global::System.Web.UI.WebControls.Button btnWeek;

        protected global::System.Web.UI.WebControls.Button btnMonth;

        protected global::System.Web.UI.WebControls.Button btnYear;
    }
}
