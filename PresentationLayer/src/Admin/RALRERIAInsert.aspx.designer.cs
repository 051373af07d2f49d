namespace PresentationLayer.Admin
{
    public partial class RALRERIAInsert
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
    }
}
