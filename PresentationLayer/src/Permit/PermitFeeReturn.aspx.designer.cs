namespace PresentationLayer.Permit
{
    public partial class PermitFeeReturn
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.GridView gvSurcharge;
        protected global::System.Web.UI.WebControls.GridView gvGVM;
        protected global::System.Web.UI.WebControls.Label lblTF;
        protected global::System.Web.UI.WebControls.Label lblPFee;
        protected global::System.Web.UI.WebControls.Label lblSF;
        protected global::System.Web.UI.WebControls.Label lbltotF;
    }
}
