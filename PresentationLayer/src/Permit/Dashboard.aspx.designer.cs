namespace PresentationLayer.Permit
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lblDh;
        protected global::System.Web.UI.WebControls.Label lblDv;
        protected global::System.Web.UI.DataVisualization.Charting.Chart chTrans;
        protected global::System.Web.UI.WebControls.Label lblall;
        protected global::System.Web.UI.WebControls.Label lblpro;
        protected global::System.Web.UI.WebControls.Label lblra;
        protected global::System.Web.UI.WebControls.Image imgNew2;
        protected global::System.Web.UI.WebControls.Label lblapay;
        protected global::System.Web.UI.WebControls.Image imgNew1;
        protected global::System.Web.UI.WebControls.Label lblap;
        protected global::System.Web.UI.WebControls.Image imgNew;
        protected global::System.Web.UI.WebControls.Label lblpr;
        protected global::System.Web.UI.WebControls.Label lblTA;
        protected global::System.Web.UI.WebControls.Label lblIpro;
        protected global::System.Web.UI.WebControls.Label lblIRA;
        protected global::System.Web.UI.WebControls.Label lblAPayment;
        protected global::System.Web.UI.WebControls.Label lblAPer;
        protected global::System.Web.UI.WebControls.Label lblPRec;
    }
}
