namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateTerms
    {
        protected global::System.Web.UI.WebControls.TextBox txtAC;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lblter;

        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;
    }
}
