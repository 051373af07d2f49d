namespace PresentationLayer.Admin
{
    public partial class Logout
    {
        protected global::System.Web.UI.UpdatePanel upAPermit;
    }
}
