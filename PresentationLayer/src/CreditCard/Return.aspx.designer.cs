namespace PresentationLayer.CreditCard
{
    public partial class Return
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
