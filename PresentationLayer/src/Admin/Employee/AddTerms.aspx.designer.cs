namespace PresentationLayer.Admin.Employee {
    public partial class AddTerms {
        protected global::System.Web.UI.WebControls.Label lblview;
        protected global::System.Web.UI.WebControls.Label lblter;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.TextBox txtAC;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAC;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revAC;
        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
