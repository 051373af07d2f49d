namespace PresentationLayer.Admin.Employee
{
    public partial class AdddVehicleHW
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblCargo;

        protected global::System.Web.UI.WebControls.DropDownList ddlCargo;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvCargo;

        protected global::System.Web.UI.WebControls.TextBox txtVH;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVH;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revVH;

        protected global::System.Web.UI.WebControls.TextBox txtVW;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVW;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revVW;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
