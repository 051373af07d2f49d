namespace PresentationLayer.Admin.Employee
{
    public partial class SetupCategory
    {
        protected global::System.Web.UI.UpdatePanel upRegister;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtWFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWFrom;
        protected global::System.Web.UI.WebControls.TextBox txtWTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWTo;
        protected global::System.Web.UI.WebControls.TextBox txtLFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtLTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.RadioButtonList rblPR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPR;
        protected global::System.Web.UI.WebControls.RadioButtonList rblPolice;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPolice;
        protected global::System.Web.UI.WebControls.RadioButtonList rblEVR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEVR;
        protected global::System.Web.UI.WebControls.RadioButtonList rblAdvg;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAdvg;
        protected global::System.Web.UI.WebControls.TextBox txtNVR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNVR;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNVR;
        protected global::System.Web.UI.WebControls.RadioButtonList rblRoute;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvRoute;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
