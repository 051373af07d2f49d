namespace PresentationLayer.Admin.Employee
{
    public partial class OptReportsAB1
    {
        protected global::System.Web.UI.WebControls.Label lbldesi;
        protected global::System.Web.UI.WebControls.LinkButton lnkViewOTdetails;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.TextBox ALPTextBox1;
        protected global::System.Web.UI.WebControls.ImageButton ALPImageButton1;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox ALPTextBox2;
        protected global::System.Web.UI.WebControls.ImageButton ALPImageButton2;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender2;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.CompareValidator cmpVal;
        protected global::System.Web.UI.WebControls.Label lblAbnormalLoad;
        protected global::System.Web.UI.WebControls.DropDownList DrpAbnormalLoad;
        protected global::System.Web.UI.WebControls.TextBox txtAbnormalLoad;
        protected global::System.Web.UI.WebControls.Button btnALPTsearch;
        protected global::System.Web.UI.WebControls.Button btnRunPermit;
        protected global::System.Web.UI.WebControls.Button tntDownloadPermit;
        protected global::System.Web.UI.WebControls.Button btnAExcel;
        protected global::System.Web.UI.WebControls.Label lblALP;
        protected global::System.Web.UI.WebControls.GridView gvALPermit;
    }
}
