namespace PresentationLayer.Permit
{
    public partial class Permit
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblsn;
        protected global::System.Web.UI.WebControls.PlaceHolder phBarCode;
        protected global::System.Web.UI.WebControls.Label lbln;
        protected global::System.Web.UI.WebControls.Label lbladd1;
        protected global::System.Web.UI.WebControls.Label lbldi;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tradd2;
        protected global::System.Web.UI.WebControls.Label lbladd2;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tgadd2;
        protected global::System.Web.UI.WebControls.Label lblpo;
        protected global::System.Web.UI.WebControls.Label lblroute;
        protected global::System.Web.UI.WebControls.Label lbldays;
        protected global::System.Web.UI.WebControls.Label lblreg;
        protected global::System.Web.UI.WebControls.Label lblhp;
        protected global::System.Web.UI.WebControls.Label lblcargo;
        protected global::System.Web.UI.WebControls.Label lblac;
        protected global::System.Web.UI.WebControls.Label lbldim;
        protected global::System.Web.UI.WebControls.Label lblgross;
        protected global::System.Web.UI.WebControls.Label lblauth;
        protected global::System.Web.UI.WebControls.Label lbloff;
        protected global::System.Web.UI.WebControls.Label lbloff1;
        protected global::System.Web.UI.WebControls.Label lblregi;
        protected global::System.Web.UI.WebControls.Label lblescort;
        protected global::System.Web.UI.WebControls.Label lblfee;
        protected global::System.Web.UI.WebControls.Label lblsur;
        protected global::System.Web.UI.WebControls.Literal ltadd;
    }
}
