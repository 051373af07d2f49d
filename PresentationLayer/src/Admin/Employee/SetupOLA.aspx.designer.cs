namespace PresentationLayer.Admin.Employee
{
    public partial class SetupOLA
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revFrom;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTo;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.Label lblG1;
        protected global::System.Web.UI.WebControls.TextBox txtG1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.TextBox txtG2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox txtG3;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtG4;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
