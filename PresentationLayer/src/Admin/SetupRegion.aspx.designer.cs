namespace PresentationLayer.Admin
{
    public partial class SetupRegion
    {
        protected global::System.Web.UI.WebControls.TextBox txtRegion;
        protected global::System.Web.UI.WebControls.HiddenField txthID;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDept;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnum;
        protected global::System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvRegion;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::Obout.Grid.Grid obGridUsrDet;
    }
}
