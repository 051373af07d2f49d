namespace PresentationLayer.Permit
{
    public partial class PaymentStatus
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;
        protected global::System.Web.UI.WebControls.Label lblsta;
        protected global::System.Web.UI.WebControls.Label lblResponse;
        protected global::System.Web.UI.WebControls.Label lblReceipt;
        protected global::System.Web.UI.WebControls.Label lblStatus;
        protected global::System.Web.UI.WebControls.LinkButton lnkDB;
    }
}
