namespace PresentationLayer.Admin
{
    public partial class AddHeight
    {
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
    }
}
