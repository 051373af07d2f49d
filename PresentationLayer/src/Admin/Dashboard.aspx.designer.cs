namespace PresentationLayer.Admin
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.WebControls.Button btnTrans;

        protected global::System.Web.UI.WebControls.Button btnControl;

        protected global::System.Web.UI.WebControls.DropDownList ddlTrans;

        protected global::System.Web.UI.WebControls.Button btnDay;

        protected global::System.Web.UI.WebControls.Button btnWeek;

        protected global::System.Web.UI.WebControls.Button btnMonth;

        protected global::System.Web.UI.WebControls.Button btnYear;

        public new Default1_admin Master
        {
            get
            {
                return ((Default1_admin)(base.Master));
            }
        }
    }
}
