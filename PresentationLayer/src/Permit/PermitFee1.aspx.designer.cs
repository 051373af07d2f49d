namespace PresentationLayer.Permit
{
    public partial class PermitFee1
    {
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblfee;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lbl_P_Fee;
        protected global::System.Web.UI.WebControls.Label lbl_ALPS;
        protected global::System.Web.UI.WebControls.Label lbl_Permit_Fee;
        protected global::System.Web.UI.WebControls.GridView gvSurcharge;
        protected global::System.Web.UI.WebControls.GridView gvGVM;
        protected global::System.Web.UI.WebControls.Label lblTotal_PerFee;
        protected global::System.Web.UI.WebControls.Label lblTF;
        protected global::System.Web.UI.WebControls.Label lbl_PerFee;
        protected global::System.Web.UI.WebControls.Label lblPFee;
        protected global::System.Web.UI.WebControls.Label lblSurcharges;
        protected global::System.Web.UI.WebControls.Label lblSF;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trppf;
        protected global::System.Web.UI.WebControls.Label lblppf;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrppf;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trsf;
        protected global::System.Web.UI.WebControls.Label lblpsf;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrsf;
        protected global::System.Web.UI.WebControls.Label lbl_TotalFee;
        protected global::System.Web.UI.WebControls.Label lbltotF;
        protected global::System.Web.UI.WebControls.Label lbl_Mean;
        protected global::System.Web.UI.WebControls.Label lblMean;
        protected global::System.Web.UI.WebControls.Label lbl_SBuying;
        protected global::System.Web.UI.WebControls.Label lblBuy;
        protected global::System.Web.UI.WebControls.Label lbl_SSelling;
        protected global::System.Web.UI.WebControls.Label lblSell;
        protected global::System.Web.UI.WebControls.Label lbl_RefNo;
        protected global::System.Web.UI.WebControls.Label iRef;
        protected global::System.Web.UI.WebControls.Label lbl_One;
        protected global::System.Web.UI.WebControls.Label lblUSD;
        protected global::System.Web.UI.WebControls.Label lbl_AsOn;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Label lbl_Total_Permit_Fee;
        protected global::System.Web.UI.WebControls.Label lbltot;
        protected global::System.Web.UI.WebControls.Label lbltzs;
        protected global::System.Web.UI.WebControls.Label lbltottzs;
        protected global::System.Web.UI.WebControls.Button btnPay;

        public new Default1 Master
        {
            get
            {
                return ((Default1)(base.Master));
            }
        }
    }
}
