namespace PresentationLayer
{
    public partial class Default1
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;

        protected global::System.Web.UI.WebControls.Literal litDesign;

        protected global::System.Web.UI.WebControls.LinkButton lnkUguide;

        protected global::System.Web.UI.WebControls.Label lblwcome;

        protected global::System.Web.UI.WebControls.Label lblltime;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder script;
    }
}
