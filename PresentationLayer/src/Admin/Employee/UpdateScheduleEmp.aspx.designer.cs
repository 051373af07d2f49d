namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateScheduleEmp
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.WebControls.Label lblview;

        protected global::System.Web.UI.WebControls.Label lblusch;

        protected global::System.Web.UI.WebControls.Label lblApp;

        protected global::System.Web.UI.WebControls.TextBox txtFDate;

        protected global::System.Web.UI.WebControls.ImageButton iPopup;

        protected global::AjaxControlToolkit.CalendarExtender Calendar1;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;

        protected global::System.Web.UI.WebControls.TextBox txtFrom;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFrom;

        protected global::System.Web.UI.WebControls.TextBox txtTo;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTo;

        protected global::System.Web.UI.WebControls.TextBox txtTFrom;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTFrom;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTFrom;

        protected global::System.Web.UI.WebControls.TextBox txtTTo;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTTo;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revTTo;

        protected global::System.Web.UI.WebControls.TextBox txtDistance;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDistance;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator revDistance;

        protected global::System.Web.UI.WebControls.TextBox txtPlace;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPlace;

        protected global::System.Web.UI.WebControls.Button btnReg;

        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
