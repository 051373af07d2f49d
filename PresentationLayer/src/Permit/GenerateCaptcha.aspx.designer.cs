namespace PresentationLayer.Permit
{
    public partial class GenerateCaptcha
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
