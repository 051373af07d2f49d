namespace PresentationLayer.Admin.Employee
{
    public partial class Days
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
