namespace PresentationLayer.Admin.Employee
{
    public partial class ViewPreviousComments_old
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.Label lblAppNo;
        protected global::System.Web.UI.WebControls.Label lblCargo;
        protected global::System.Web.UI.WebControls.Label lblCtype;
        protected global::System.Web.UI.WebControls.Label lblVN;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblCName;
        protected global::System.Web.UI.WebControls.Label lblCDetails;
        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;
        protected global::System.Web.UI.WebControls.Label lblAC;
        protected global::System.Web.UI.WebControls.PlaceHolder phPermit;
        protected global::System.Web.UI.WebControls.Label lblWT;
        protected global::System.Web.UI.WebControls.Label lblJDate;
        protected global::System.Web.UI.WebControls.Label lblFrom;
        protected global::System.Web.UI.WebControls.Label lblTo;
        protected global::System.Web.UI.WebControls.Label lblVia;
        protected global::System.Web.UI.WebControls.Label lblLength;
        protected global::System.Web.UI.WebControls.Label lblHeight;
        protected global::System.Web.UI.WebControls.Label lblWidth;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected global::System.Web.UI.WebControls.LinkButton lnkImages;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trWeight;
        protected global::System.Web.UI.WebControls.LinkButton lnkTan;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgWeight;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPolice;
        protected global::System.Web.UI.WebControls.LinkButton lnkPolice;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgPolice;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trnop;
        protected global::System.Web.UI.WebControls.Label lblNOP;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgnop;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trnov;
        protected global::System.Web.UI.WebControls.Label lblNOV;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgnov;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trTanesco;
        protected global::System.Web.UI.WebControls.LinkButton lnkTanesco;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgTanesco;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trRoute;
        protected global::System.Web.UI.WebControls.LinkButton lnkRoute;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgRoute;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAdvg;
        protected global::System.Web.UI.WebControls.LinkButton lnkAdvg;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgAdvg;
        protected global::System.Web.UI.WebControls.PlaceHolder phEscort;
        protected global::System.Web.UI.WebControls.GridView gvSurcharge;
        protected global::System.Web.UI.WebControls.GridView gvGVM;
        protected global::System.Web.UI.WebControls.Label lblPFee;
        protected global::System.Web.UI.WebControls.Label lblSF;
        protected global::System.Web.UI.WebControls.Label lblTF;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgrid;
        protected global::System.Web.UI.WebControls.GridView gvComments;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgv;
    }
}
