namespace PresentationLayer.Admin.Employee
{
    public partial class ViewInvoice
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.LinkButton lnkInvoice;

        protected global::System.Web.UI.WebControls.Label lblcnt;

        protected global::System.Web.UI.WebControls.Label lblinvno;

        protected global::System.Web.UI.WebControls.Label lblappno;

        protected global::System.Web.UI.WebControls.Label lblappdate;

        protected global::System.Web.UI.WebControls.Label lblexpdate;

        protected global::System.Web.UI.WebControls.Label lbln;

        protected global::System.Web.UI.WebControls.Label lbladd1;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tradd2;

        protected global::System.Web.UI.WebControls.Label lblpo;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tgadd2;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trcity;

        protected global::System.Web.UI.WebControls.Label lblcity;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrcity;

        protected global::System.Web.UI.WebControls.Label lblCountry;

        protected global::System.Web.UI.WebControls.Label lblperfee;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trsur;

        protected global::System.Web.UI.WebControls.Label lblsurfee;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrsur;

        protected global::System.Web.UI.WebControls.Label lbltotfee;

        protected global::System.Web.UI.WebControls.Label lblOne;

        protected global::System.Web.UI.WebControls.Label lblTsh;

        protected global::System.Web.UI.WebControls.Label lblvehi;

        protected global::System.Web.UI.WebControls.Label lblapprove;

        protected global::System.Web.UI.WebControls.Label lblinvdate;

        public new Default1_custom Master
        {
            get
            {
                return ((Default1_custom)(base.Master));
            }
        }
    }
}
