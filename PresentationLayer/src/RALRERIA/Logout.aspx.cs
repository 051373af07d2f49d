/*
 * Logs the user out by clearing and abandoning the session state, then redirects to
 * ZALVATIA_Reports.aspx; Response.Redirect ends the request, so nothing after it runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace PresentationLayer.RALRERIA
{
    public partial class Logout : System.Web.UI.Page
    {
        public Default_RALRERIA Master
        {
            get { return (Default_RALRERIA)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Session.RemoveAll();
            Session.Abandon();
            Session["EPSMIS"] = null;
            Response.Redirect("~/ZALVATIA_Reports.aspx");
        }
    }
}
