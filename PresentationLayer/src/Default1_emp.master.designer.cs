namespace PresentationLayer
{
    public partial class Default1_emp
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblwcome;
        protected global::System.Web.UI.WebControls.Label lbllout;
        protected global::System.Web.UI.WebControls.Label lblltime;
        protected global::System.Web.UI.WebControls.Label lblDB;
        protected global::System.Web.UI.WebControls.Label lblOB;
        protected global::System.Web.UI.WebControls.Label lblAU;
        protected global::System.Web.UI.WebControls.Label lblRS;
        protected global::System.Web.UI.WebControls.Label lblAC;
        protected global::System.Web.UI.WebControls.Label lblCP;
        protected global::System.Web.UI.WebControls.Label lbl_hd;
        protected global::System.Web.UI.WebControls.Label lbl_tle;
        protected global::System.Web.UI.WebControls.Label lbl_ts;
        protected global::System.Web.UI.WebControls.Label lbl_sch;
        protected global::System.Web.UI.WebControls.Label lbl_vt;
        protected global::System.Web.UI.WebControls.Label lbl_di;
        protected global::System.Web.UI.WebControls.Label lbl_dr;
        protected global::System.Web.UI.WebControls.Label lbl_dp;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
