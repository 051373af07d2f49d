namespace PresentationLayer.Admin.Employee
{
    public partial class AddHeight
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtHeight;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvHeight;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revHeight;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
