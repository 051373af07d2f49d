/*
 * Admin master page that turns off caching of every response and sends the guide link to a static
 * employee help page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PresentationLayer
{
    public partial class Default1_admin : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same no-cache headers as the other masters, set on each load before content pages
            // render.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
          
        }

        protected void lnkUguide_Click(object sender, EventArgs e)
        {
            string dspUrl = Server.MapPath("~/Help/Employee/Login.html");
            Response.Clear();
            // Clearing first discards any buffered output before the browser is sent to the help
            // introduction page.
            Response.Redirect("~/Help/Employee/Introduction.html");
            Response.End();
        }
    }
}
