namespace PresentationLayer.Admin.Employee
{
    public partial class ViewReceipt
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.LinkButton lnkReceipt;
        protected global::System.Web.UI.WebControls.Label lblrecno;
        protected global::System.Web.UI.WebControls.Label lblrecdate;
        protected global::System.Web.UI.WebControls.Label lbln;
        protected global::System.Web.UI.WebControls.Label lbladd1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tradd2;
        protected global::System.Web.UI.WebControls.Label lblpo;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tgadd2;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trcity;
        protected global::System.Web.UI.WebControls.Label lblcity;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrcity;
        protected global::System.Web.UI.WebControls.Label lblCountry;
        protected global::System.Web.UI.WebControls.Label lblinvno;
        protected global::System.Web.UI.WebControls.Label lblappno;
        protected global::System.Web.UI.WebControls.Label lblpmode;
        protected global::System.Web.UI.WebControls.Label lblperfee;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trsur;
        protected global::System.Web.UI.WebControls.Label lblsurfee;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrsur;
        protected global::System.Web.UI.WebControls.Label lbltotfee;
        protected global::System.Web.UI.WebControls.Label lblvehi;
    }
}
