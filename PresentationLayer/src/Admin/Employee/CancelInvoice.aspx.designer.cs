namespace PresentationLayer.Admin.Employee
{
    public partial class CancelInvoice
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtSearch;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvSearch;

        protected global::System.Web.UI.WebControls.TextBox txtCMT;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
