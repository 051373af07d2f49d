namespace PresentationLayer.Admin
{
    public partial class WB_Report
    {
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.DropDownList ddlRegion;
        protected global::System.Web.UI.WebControls.DropDownList ddlWB;
        protected global::System.Web.UI.WebControls.DropDownList ddlWBS;
        protected global::System.Web.UI.WebControls.GridView gvDept;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
    }
}
