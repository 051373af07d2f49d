namespace PresentationLayer.Admin.Employee
{
    public partial class AssignScreens
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.DropDownList ddlDesig;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDesig;

        protected global::System.Web.UI.WebControls.CheckBoxList chkOpt;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
