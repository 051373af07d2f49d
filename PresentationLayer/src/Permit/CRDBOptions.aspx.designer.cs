namespace PresentationLayer.Permit
{
    public partial class CRDBOptions
    {
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblfee;
        protected global::System.Web.UI.WebControls.Label lblPay;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell trBranch;
        protected global::System.Web.UI.WebControls.LinkButton lnkBranch;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell trFahari;
        protected global::System.Web.UI.WebControls.LinkButton lnkFahari;
        protected global::System.Web.UI.WebControls.LinkButton lnkSIM;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell trSIM;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell SIMBody;
        protected global::System.Web.UI.WebControls.Label ss;
        protected global::System.Web.UI.WebControls.Label lblinv;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell BranchBody;
        protected global::System.Web.UI.WebControls.Label lblbpi;
        protected global::System.Web.UI.WebControls.Label lblinv1;
        protected global::System.Web.UI.WebControls.Label lblbFee;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell BranchBody1;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell BranchBody2;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell FahariBody;
        protected global::System.Web.UI.WebControls.Label lblfhpi;
        protected global::System.Web.UI.WebControls.Label lblFFee;
        protected global::System.Web.UI.WebControls.Label lblinvF;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell FahariBody1;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell FahariBody2;
        protected global::System.Web.UI.WebControls.Label lblPS;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label lblPF;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.Label lblSF;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.Label lblTF;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.Label lblMean;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.Label lblSB;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.Label lblSS;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::System.Web.UI.WebControls.Label lblOne;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.Label lblTPF;
    }
}
