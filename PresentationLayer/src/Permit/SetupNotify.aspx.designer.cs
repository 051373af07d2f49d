namespace PresentationLayer.Permit
{
    public partial class SetupNotify
    {
        protected global::System.Web.UI.UpdatePanel upRegister;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs1;
        protected global::System.Web.UI.WebControls.Label txtTitle1;
        protected global::System.Web.UI.WebControls.Label txtDesc1;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc1;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs2;
        protected global::System.Web.UI.WebControls.Label txtTitle2;
        protected global::System.Web.UI.WebControls.Label txtDesc2;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc2;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble2;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs3;
        protected global::System.Web.UI.WebControls.Label txtTitle3;
        protected global::System.Web.UI.WebControls.Label txtDesc3;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc3;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble3;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs4;
        protected global::System.Web.UI.WebControls.Label txtTitile4;
        protected global::System.Web.UI.WebControls.Label txtDesc4;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc4;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs5;
        protected global::System.Web.UI.WebControls.Label txtTitle5;
        protected global::System.Web.UI.WebControls.Label txtDesc5;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc5;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble5;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs6;
        protected global::System.Web.UI.WebControls.Label txtTitle6;
        protected global::System.Web.UI.WebControls.Label txtDesc6;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc6;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble6;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs7;
        protected global::System.Web.UI.WebControls.Label txtTitle7;
        protected global::System.Web.UI.WebControls.Label txtDesc7;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc7;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble7;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs8;
        protected global::System.Web.UI.WebControls.Label txtTitle8;
        protected global::System.Web.UI.WebControls.Label txtDesc8;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc8;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble8;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs9;
        protected global::System.Web.UI.WebControls.Label txtTitle9;
        protected global::System.Web.UI.WebControls.Label txtDesc9;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc9;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble9;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fs10;
        protected global::System.Web.UI.WebControls.Label txtTitle10;
        protected global::System.Web.UI.WebControls.Label txtDesc10;
        protected global::System.Web.UI.WebControls.LinkButton lnkEDoc10;
        protected global::System.Web.UI.HtmlControls.HtmlTable tble10;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsR;
        protected global::System.Web.UI.WebControls.Label lblInbox;
        protected global::System.Web.UI.WebControls.GridView gvPermit;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsA;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.GridView gvPermit1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsI;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.GridView gvPermit2;
    }
}
