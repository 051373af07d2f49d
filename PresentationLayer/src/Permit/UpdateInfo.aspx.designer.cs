namespace PresentationLayer.Permit
{
    public partial class UpdateInfo
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lblView;
        protected global::System.Web.UI.WebControls.Label lblTT;
        protected global::System.Web.UI.WebControls.TextBox txtTT;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTT;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected global::System.Web.UI.WebControls.Label lblCompany;
        protected global::System.Web.UI.WebControls.TextBox txtCompany;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected global::System.Web.UI.WebControls.Label lblTIN;
        protected global::System.Web.UI.WebControls.TextBox txtTIN;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTIN;
        protected global::System.Web.UI.WebControls.Label lblCPN;
        protected global::System.Web.UI.WebControls.TextBox txtCPN;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCPN;
        protected global::System.Web.UI.WebControls.Label lblDesig;
        protected global::System.Web.UI.WebControls.TextBox txtDesig;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDesig;
        protected global::System.Web.UI.WebControls.Label lblPB;
        protected global::System.Web.UI.WebControls.TextBox txtADD1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvADD1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revADD1;
        protected global::System.Web.UI.WebControls.Label lblCity;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCity;
        protected global::System.Web.UI.WebControls.Label lblCountry;
        protected global::System.Web.UI.WebControls.TextBox txtCountry;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCountry;
        protected global::System.Web.UI.WebControls.Label lblPostal;
        protected global::System.Web.UI.WebControls.TextBox txtPostal;
        protected global::System.Web.UI.WebControls.Label lblADD2;
        protected global::System.Web.UI.WebControls.TextBox txtADD2;
        protected global::System.Web.UI.WebControls.Label lblMobile;
        protected global::System.Web.UI.WebControls.TextBox txtWork;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWork;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWork;
        protected global::System.Web.UI.WebControls.Label lblLand;
        protected global::System.Web.UI.WebControls.TextBox txtHome;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revHome;
        protected global::System.Web.UI.WebControls.Label lblEm;
        protected global::System.Web.UI.WebControls.Label lblEmail;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trcaptcha;
        protected global::System.Web.UI.WebControls.Label lblCaptcha;
        protected global::System.Web.UI.WebControls.TextBox txtCaptcha;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCaptcha;
        protected global::System.Web.UI.WebControls.CustomValidator cvCaptcha;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrcap;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trcp;
        protected global::System.Web.UI.WebControls.Image imgCaptcha;
        protected global::System.Web.UI.WebControls.ImageButton imgCaptcha1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrcp;
        protected global::System.Web.UI.WebControls.Button btnReg;
        protected global::System.Web.UI.WebControls.Button btnCancel;

        public new Default1 Master
        {
            get
            {
                return ((Default1)(base.Master));
            }
        }
    }
}
