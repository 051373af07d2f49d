namespace PresentationLayer.Admin.Employee
{
    public partial class SubGEPG
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtSearch;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvSearch;

        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
