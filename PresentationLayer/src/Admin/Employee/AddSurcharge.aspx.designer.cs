namespace PresentationLayer.Admin.Employee
{
    public partial class AddSurcharge
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtDays;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDays;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revDays;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
