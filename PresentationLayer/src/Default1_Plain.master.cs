/*
 * Master page for the plain layout. Every load turns off browser and server caching of the
 * response, and the guide link streams a help PDF in place of the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace PresentationLayer
{
    public partial class Default1_Plain : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // No-cache, immediate expiry, no server caching and no-store together keep any cached
            // copy of the page from being served again.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.Now);
            Response.Cache.SetNoServerCaching();
            Response.Cache.SetNoStore();
        }

        protected void lnkUguide_Click(object sender, EventArgs e)
        {
            string base_path = Server.MapPath("~/Uploads/Help/");
            Response.Clear();
            Response.ContentType = "application/pdf";
            Response.AddHeader("content-disposition", "inline;filename=ALPS_Transporter.pdf");
            // The whole file is read into memory and written inline, and a missing file throws.
            // End stops the page so no markup follows the PDF bytes.
            Byte[] bytes = File.ReadAllBytes(base_path + "ALPS_Transporter.pdf");
            Response.BinaryWrite(bytes);
            Response.End();
        }
    }
}
