namespace PresentationLayer
{
    public partial class Default1_old
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.WebControls.Label lbluser;
        protected global::System.Web.UI.WebControls.Label lblChange;
        protected global::System.Web.UI.WebControls.Label lblAdmin;
        protected global::System.Web.UI.WebControls.Label lblCP;
        protected global::System.Web.UI.WebControls.Label lblLogout;
        protected global::System.Web.UI.WebControls.Label mhead;
        protected global::System.Web.UI.WebControls.Label mhtitle;
        protected global::System.Web.UI.WebControls.Label lblINV;
        protected global::System.Web.UI.WebControls.Label lblVTD;
        protected global::System.Web.UI.WebControls.Label lblSurcharge;
        protected global::System.Web.UI.WebControls.Label lbldb;
        protected global::System.Web.UI.WebControls.Label lblob;
        protected global::System.Web.UI.WebControls.Label lblReg;
        protected global::System.Web.UI.WebControls.Label lblCat;
        protected global::System.Web.UI.WebControls.Label lblAddAxel;
        protected global::System.Web.UI.WebControls.Label lblaxod;
        protected global::System.Web.UI.WebControls.Label lblgvmod;
        protected global::System.Web.UI.WebControls.Label lblvehicle;
        protected global::System.Web.UI.WebControls.Label lbldept;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
