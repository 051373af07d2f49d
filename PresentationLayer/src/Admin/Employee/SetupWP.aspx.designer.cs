namespace PresentationLayer.Admin.Employee
{
    public partial class SetupWP
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtEmpno;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEmpno;
        protected global::System.Web.UI.WebControls.TextBox txtFullName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv4;
        protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv5;
        protected global::System.Web.UI.WebControls.TextBox txtDesignation;
        protected global::System.Web.UI.WebControls.TextBox txtWork;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWork;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWork;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDepartment;
        protected global::System.Web.UI.WebControls.TextBox txtEmailID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv11;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rev1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trhpass;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trpass;
        protected global::System.Web.UI.WebControls.TextBox txtPwd;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv12;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rev2;
        protected global::System.Web.UI.WebControls.TextBox txtConfirm;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv13;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator rev3;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trhws;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trws;
        protected global::System.Web.UI.WebControls.TextBox txtWorkstation;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWorkstation;
        protected global::System.Web.UI.WebControls.DropDownList ddlRegion;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvRegion;
        protected global::System.Web.UI.WebControls.DropDownList ddlWBS;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWBS1;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr1;
        protected global::System.Web.UI.WebControls.DropDownList ddlWB;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWB;
        protected global::System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWBS;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
