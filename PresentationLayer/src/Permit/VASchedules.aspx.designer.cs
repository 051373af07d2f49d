namespace PresentationLayer.Permit
{
    public partial class VASchedules
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblasch;
        protected global::System.Web.UI.WebControls.LinkButton lnkEnglish;
        protected global::System.Web.UI.WebControls.LinkButton lnkSwahili;
        protected global::System.Web.UI.WebControls.Label lblTS;
        protected global::System.Web.UI.WebControls.Label lblANo;
        protected global::System.Web.UI.WebControls.TextBox txtApp;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvApp;
        protected global::System.Web.UI.WebControls.Label lblTDate;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.ImageButton iPopup;
        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;
        protected global::System.Web.UI.WebControls.Label lblTFrom;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;
        protected global::System.Web.UI.WebControls.Label lblTTo;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTo;
        protected global::System.Web.UI.WebControls.Label lblTTFrom;
        protected global::System.Web.UI.WebControls.TextBox txtTFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTFrom;
        protected global::System.Web.UI.WebControls.Label lblTTTo;
        protected global::System.Web.UI.WebControls.TextBox txtTTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTTo;
        protected global::System.Web.UI.WebControls.Label lblDistance;
        protected global::System.Web.UI.WebControls.TextBox txtDistance;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDistance;
        protected global::System.Web.UI.WebControls.Label lblParking;
        protected global::System.Web.UI.WebControls.TextBox txtPlace;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPlace;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
