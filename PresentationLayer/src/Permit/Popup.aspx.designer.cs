namespace PresentationLayer.Permit
{
    public partial class Popup
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblTU;
        protected global::System.Web.UI.WebControls.Button btnApply;
    }
}
