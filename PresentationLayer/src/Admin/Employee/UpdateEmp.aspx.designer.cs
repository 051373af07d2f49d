namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateEmp
    {
        protected global::System.Web.UI.WebControls.LinkButton lnkecat;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.Label lblEmpno;
        protected global::System.Web.UI.WebControls.TextBox txtFullName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv4;
        protected global::System.Web.UI.WebControls.Label lblDesignation;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trws;
        protected global::System.Web.UI.WebControls.TextBox txtWorkstation;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWorkstation;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trhws;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDepartment;
        protected global::System.Web.UI.WebControls.Label lblEmailID;
        protected global::System.Web.UI.WebControls.TextBox txtWork;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWork;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWork;
        protected global::System.Web.UI.WebControls.Button btnReg;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
