/*
 * Error page that sets a fixed apology message, with a link to Default.aspx, on every load. It
 * exposes its master page typed as Default1_Plain.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer
{
    public class CustomEx : System.Web.UI.Page
    {
        protected UpdatePanel upRegistration;
        protected Label lblCustomEx;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The label renders the text as HTML, so the embedded anchor appears as a working
            // link.
            lblCustomEx.Text = "Sorry for the inconvenience caused, unfortunately an error has occurred. Please <a href='Default.aspx'>Click Here</a> to home page. ";
        }
        public new Default1_Plain Master
        {
            get { return (Default1_Plain)base.Master; }
        }
    }
}
