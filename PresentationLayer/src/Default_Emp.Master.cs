/*
 * Master page for employee pages that turns off caching on every load. Browsers, proxies and the
 * server cache are all told not to keep the page, so each visit, including one through the Back
 * button, fetches it from the server again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace PresentationLayer
{
    public class Default_RALRERIA : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected Label lblwcome;
        protected Label lbllout;
        protected Label lblltime;
        protected ContentPlaceHolder ContentPlaceHolder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The expiry is set to the current time, so any copy that is kept is already stale.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();

        }

    }
}
