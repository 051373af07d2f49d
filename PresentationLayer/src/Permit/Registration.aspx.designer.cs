namespace PresentationLayer.Permit
{
    public partial class TransporterRegistration
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lblTrans;
        protected global::System.Web.UI.WebControls.Label lblReg;
        protected global::System.Web.UI.WebControls.Label lblTT;
        protected global::System.Web.UI.WebControls.DropDownList ddlTT;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected global::System.Web.UI.WebControls.Label lblCompany;
        protected global::System.Web.UI.WebControls.TextBox txtCompany;
        protected global::System.Web.UI.WebControls.Label lblTIN;
        protected global::System.Web.UI.WebControls.TextBox txtTIN;
        protected global::System.Web.UI.WebControls.Label lblCPN;
        protected global::System.Web.UI.WebControls.TextBox txtCPN;
        protected global::System.Web.UI.WebControls.Label lblDesig;
        protected global::System.Web.UI.WebControls.TextBox txtDesig;
        protected global::System.Web.UI.WebControls.Label lblPB;
        protected global::System.Web.UI.WebControls.TextBox txtADD1;
        protected global::System.Web.UI.WebControls.Label lblCity;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.Label lblCountry;
        protected global::System.Web.UI.WebControls.DropDownList ddlCountry;
        protected global::System.Web.UI.WebControls.Label lblPostal;
        protected global::System.Web.UI.WebControls.TextBox txtPostal;
        protected global::System.Web.UI.WebControls.Label lblADD2;
        protected global::System.Web.UI.WebControls.TextBox txtADD2;
        protected global::System.Web.UI.WebControls.Label lblMobile;
        protected global::System.Web.UI.WebControls.TextBox txtWork;
        protected global::System.Web.UI.WebControls.Label lblLand;
        protected global::System.Web.UI.WebControls.TextBox txtHome;
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.Label lblCaptcha;
        protected global::System.Web.UI.WebControls.TextBox txtCaptcha;
        protected global::System.Web.UI.WebControls.Image imgCaptcha;
        protected global::System.Web.UI.WebControls.Button btnReg;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
