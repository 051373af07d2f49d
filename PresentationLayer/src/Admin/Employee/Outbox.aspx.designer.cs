namespace PresentationLayer.Admin.Employee
{
    public partial class Outbox
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.WebControls.Label lbldesi;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trndse;

        protected global::System.Web.UI.WebControls.GridView gvPermit;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrndse;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trdse;

        protected global::System.Web.UI.WebControls.GridView gvDSE;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trrdse;
    }
}
