namespace PresentationLayer.Admin
{
    public partial class SetupWeight
    {
        protected global::System.Web.UI.WebControls.TextBox txtMass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvMass;
        protected global::System.Web.UI.WebControls.TextBox txtWFrom;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWFrom;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWFrom;
        protected global::System.Web.UI.WebControls.TextBox txtWTo;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWTo;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWTo;
        protected global::System.Web.UI.WebControls.RadioButtonList rblPR;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvPR;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.GridView gvDept;
    }
}
