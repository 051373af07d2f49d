namespace PresentationLayer.Admin.Employee
{
    public partial class PermitSchedule
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lblasch;

        protected global::System.Web.UI.WebControls.TextBox txtFDate;

        protected global::System.Web.UI.WebControls.TextBox txtFrom;

        protected global::System.Web.UI.WebControls.TextBox txtTo;

        protected global::System.Web.UI.WebControls.TextBox txtTFrom;

        protected global::System.Web.UI.WebControls.TextBox txtTTo;

        protected global::System.Web.UI.WebControls.TextBox txtDistance;

        protected global::System.Web.UI.WebControls.TextBox txtPlace;

        protected global::System.Web.UI.WebControls.Button btnReg;
    }
}
