namespace PresentationLayer.Admin.Employee
{
    public partial class TPDetails
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lbltpd;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblTT;

        protected global::System.Web.UI.WebControls.Label lblT;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;

        protected global::System.Web.UI.WebControls.Label lblCompany;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;

        protected global::System.Web.UI.WebControls.Label lblTIN;

        protected global::System.Web.UI.WebControls.Label lblCPN;

        protected global::System.Web.UI.WebControls.Label lblDesig;

        protected global::System.Web.UI.WebControls.Label lblADD1;

        protected global::System.Web.UI.WebControls.Label lblADD2;

        protected global::System.Web.UI.WebControls.Label lblPostal;

        protected global::System.Web.UI.WebControls.Label lblWork;

        protected global::System.Web.UI.WebControls.Label lblHome;

        protected global::System.Web.UI.WebControls.Label lblEmail;
    }
}
