namespace PresentationLayer.Admin.Employee
{
    public partial class T_Details
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtTransportersSearch;

        protected global::System.Web.UI.WebControls.GridView GridVTransporterDetails;
    }
}
