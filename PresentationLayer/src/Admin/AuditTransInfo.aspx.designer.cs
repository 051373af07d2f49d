namespace PresentationLayer.Admin
{
    public partial class AuditTransInfo
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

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

        protected global::System.Web.UI.WebControls.CompareValidator cmpval1;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.Button btnPdf;

        protected global::System.Web.UI.WebControls.Button btnExcel;

        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
