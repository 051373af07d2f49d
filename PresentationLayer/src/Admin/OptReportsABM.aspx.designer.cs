namespace PresentationLayer.Admin
{
    public partial class OptReportsABM
    {
        protected global::System.Web.UI.WebControls.TextBox ALPTextBox1;
        protected global::System.Web.UI.WebControls.DropDownList DrpAbnormalLoad;
        protected global::System.Web.UI.WebControls.GridView gvALPermit;
        protected global::System.Web.UI.WebControls.Label lblALP;
        protected global::System.Web.UI.WebControls.TextBox txtAbnormalLoad;
    }
}
