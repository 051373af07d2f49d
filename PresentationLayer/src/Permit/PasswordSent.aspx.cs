/*
 * Shows the fixed confirmation that ForgotPassword redirects to after each send attempt; the page
 * runs no logic of its own.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace PresentationLayer.Permit
{
    public partial class PasswordSent : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
            }
        }
        public new Default1_Plain Master
        {
            get { return ((Default1_Plain)base.Master); }
        }
    }
}
