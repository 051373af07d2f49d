namespace PresentationLayer.Admin.Employee
{
    public partial class Categories
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.GridView gvCat;
    }
}
