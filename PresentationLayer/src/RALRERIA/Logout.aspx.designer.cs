namespace PresentationLayer.RALRERIA
{
    public partial class Logout
    {
        protected global::System.Web.UI.UpdatePanel upAPermit;
    }
}
