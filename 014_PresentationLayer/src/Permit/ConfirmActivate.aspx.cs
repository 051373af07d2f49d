using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class ConfirmActivate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {

            }
            else
            {

            }
        }
        public new PresentationLayer.Permit.Default1_Plain Master
        {
            get { return ((PresentationLayer.Permit.Default1_Plain)base.Master); }
        }

    }
}
