namespace PresentationLayer.Permit
{
    public partial class Templates
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblTemp;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.LinkButton lnkDPolice;
        protected global::System.Web.UI.WebControls.LinkButton lnkDTanesco;
        protected global::System.Web.UI.WebControls.LinkButton lnkAdvg;
        protected global::System.Web.UI.WebControls.LinkButton lnkEng;
    }
}
