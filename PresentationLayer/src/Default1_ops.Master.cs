/*
 * Master page that sends visitors lacking an "OPR" session value back to the start page, forbids
 * caching of its pages, and exposes the welcome label's text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer
{
    public partial class Default1_ops : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["OPR"] == null)
            {
                // Redirect with one argument ends the response, so the cache settings below apply
                // only to sessions that pass this check.
                Response.Redirect("~/Default.aspx");
            }

            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
        }

        public string lbl_User { get { return lblwcome.Text; } set { lblwcome.Text = value; } }

    }
}
