namespace PresentationLayer.Admin.Employee
{
    public partial class ViewPermit
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkTan;

        protected global::System.Web.UI.WebControls.LinkButton lnkPolice;

        protected global::System.Web.UI.WebControls.LinkButton lnkRoute;

        protected global::System.Web.UI.WebControls.LinkButton lnkTanesco;

        protected global::System.Web.UI.WebControls.LinkButton lnkAdvg;

        protected global::System.Web.UI.WebControls.LinkButton lnkImages;

        protected global::System.Web.UI.WebControls.TextBox lblAC;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lblPermit;

        protected global::System.Web.UI.WebControls.Label lblAppNo;

        protected global::System.Web.UI.WebControls.Label lblTD;

        protected global::System.Web.UI.WebControls.Label lblPF;

        protected global::System.Web.UI.WebControls.Label lblSC;

        protected global::System.Web.UI.WebControls.Label lblPFD;

        protected global::System.Web.UI.WebControls.Label lblCtype;

        protected global::System.Web.UI.WebControls.TextBox lblVN;

        protected global::System.Web.UI.WebControls.TextBox lblCName;

        protected global::System.Web.UI.WebControls.TextBox lblCDetails;

        protected global::System.Web.UI.WebControls.TextBox lblWT;

        protected global::System.Web.UI.WebControls.TextBox lblFrom;

        protected global::System.Web.UI.WebControls.TextBox lblTo;

        protected global::System.Web.UI.WebControls.TextBox lblVia;

        protected global::System.Web.UI.WebControls.TextBox lblLength;

        protected global::System.Web.UI.WebControls.TextBox lblHeight;

        protected global::System.Web.UI.WebControls.TextBox lblWidth;

        protected global::System.Web.UI.WebControls.TextBox lblNOP;

        protected global::System.Web.UI.WebControls.TextBox lblNOV;

        protected global::System.Web.UI.WebControls.PlaceHolder phEscort;

        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;

        protected global::System.Web.UI.WebControls.PlaceHolder phPermit;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trWeight;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgWeight;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trPolice;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgPolice;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trnop;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgnop;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trnov;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgnov;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trTanesco;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgTanesco;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trRoute;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgRoute;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trAdvg;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trgAdvg;

        protected global::System.Web.UI.WebControls.Label lblPFee;

        protected global::System.Web.UI.WebControls.Label lblSF;

        protected global::System.Web.UI.WebControls.Label lblTF;

        protected global::System.Web.UI.WebControls.GridView gvSurcharge;

        protected global::System.Web.UI.WebControls.GridView gvGVM;
    }
}
