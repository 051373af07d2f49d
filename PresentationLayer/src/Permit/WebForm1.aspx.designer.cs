namespace PresentationLayer.Permit
{
    public partial class WebForm1
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager MyScriptManager;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

        protected global::System.Web.UI.WebControls.FileUpload fuDraw;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDraw;

        protected global::System.Web.UI.WebControls.TextBox txtDate;

        protected global::System.Web.UI.WebControls.ImageButton imgPopup;

        protected global::AjaxControlToolkit.CalendarExtender Calendar1;
    }
}
