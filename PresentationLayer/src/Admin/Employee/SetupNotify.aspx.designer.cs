namespace PresentationLayer.Admin.Employee
{
    public partial class SetupNotify
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
        protected global::System.Web.UI.WebControls.TextBox txtDesc;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvOver;
        protected global::System.Web.UI.WebControls.TextBox txtDays;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revFrom;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc1;
        protected global::System.Web.UI.WebControls.FileUpload fuDoc1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
        protected global::System.Web.UI.WebControls.CustomValidator cuDoc1;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
