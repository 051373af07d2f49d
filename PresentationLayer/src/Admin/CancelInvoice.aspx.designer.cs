namespace PresentationLayer.Admin
{
    public partial class CancelInvoice
    {
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
    }
}
