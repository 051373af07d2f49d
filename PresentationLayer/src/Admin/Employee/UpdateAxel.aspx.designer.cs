namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateAxel
    {
        protected global::System.Web.UI.UpdatePanel upAPermit;
        protected global::System.Web.UI.WebControls.LinkButton lnkecat;
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.Label lblCargo1;
        protected global::System.Web.UI.WebControls.Label lblCargo;
        protected global::System.Web.UI.WebControls.Label lblVID;
        protected global::System.Web.UI.WebControls.Label lblAC;
        protected global::System.Web.UI.WebControls.Label lblNA;
        protected global::System.Web.UI.WebControls.PlaceHolder phAxel;
        protected global::System.Web.UI.WebControls.TextBox txtGVM;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvGVM;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revGVM;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
