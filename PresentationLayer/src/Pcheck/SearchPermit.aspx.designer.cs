namespace PresentationLayer.Pcheck
{
    public partial class SearchPermit
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.TextBox txtSearch;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvSearch;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgalc;
    }
}
