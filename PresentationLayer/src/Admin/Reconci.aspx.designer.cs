namespace PresentationLayer.Admin
{
    public partial class Reconci
    {
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlOpt;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnPdf;
        protected global::System.Web.UI.WebControls.Button btnExcel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
        protected global::System.Web.UI.WebControls.GridView gvCopy;
    }
}
