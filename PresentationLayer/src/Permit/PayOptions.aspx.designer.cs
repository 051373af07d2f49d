namespace PresentationLayer.Permit
{
    public partial class PayOptions
    {
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblfee;
        protected global::System.Web.UI.WebControls.Label lblPay;
        protected global::System.Web.UI.WebControls.Label lblDes;
        protected global::System.Web.UI.WebControls.Label lblCC;
        protected global::System.Web.UI.WebControls.Label lblCRDB;
        protected global::System.Web.UI.WebControls.Label lblCC1;
        protected global::System.Web.UI.WebControls.Label lblCRDB1;
        protected global::System.Web.UI.WebControls.LinkButton lnkCC;
        protected global::System.Web.UI.WebControls.LinkButton lnkCRDB;
    }
}
