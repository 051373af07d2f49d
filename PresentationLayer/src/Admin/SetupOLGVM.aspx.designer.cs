namespace PresentationLayer.Admin
{
    public partial class SetupOLGVM
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revFrom;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTo;
        protected global::System.Web.UI.WebControls.TextBox txtOver;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvOver;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revOver;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
