namespace PresentationLayer.Admin.Employee
{
    public partial class AssignUsers
    {
        protected global::System.Web.UI.UpdatePanel upAssignUser;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.DropDownList ddlFUser;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFUser;
        protected global::System.Web.UI.WebControls.DropDownList ddlTUser;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTUser;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup1;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.Button btnReg;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvAssign;
    }
}
