namespace PresentationLayer.Permit
{
    public partial class EditApplications
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lblUA;
        protected global::System.Web.UI.WebControls.GridView gvPermit;
    }
}
