/*
 * Ends the admin's session and sends the browser to Default.aspx. Both branches clear and abandon
 * the session, expire the ASP.NET_SessionId and AuthToken cookies, null the TID, EID and AID keys
 * and redirect. Only when AID is set does the code first call Track_Emp.UpdateEmp with EID set to
 * 0.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;


namespace PresentationLayer.Admin
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
            {
                Session.Clear();
                Session.RemoveAll();
                Session.Abandon();
                // Only cookies the browser sent are touched. Blanking the value and moving Expires
                // 20 months into the past makes the browser drop the cookie.
                if (Request.Cookies["ASP.NET_SessionId"] != null)
                {
                    Response.Cookies["ASP.NET_SessionId"].Value = string.Empty;
                    Response.Cookies["ASP.NET_SessionId"].Expires = DateTime.Now.AddMonths(-20);
                }
                if (Request.Cookies["AuthToken"] != null)
                {
                    Response.Cookies["AuthToken"].Value = string.Empty;
                    Response.Cookies["AuthToken"].Expires = DateTime.Now.AddMonths(-20);
                }
                Session["TID"] = null;
                Session["EID"] = null;
                Session["AID"] = null;

                Response.Redirect("/Default.aspx");
            }
            else
            {
                
                // This call runs only on the signed-in path, and the object is sent with EID 0 and
                // no other field set here.
                Track_Emp t = new Track_Emp();
                t.EID = 0;
                t.UpdateEmp(t);
                 Session.RemoveAll();
                Session.Abandon();
               if (Request.Cookies["ASP.NET_SessionId"] != null)
                {
                     Response.Cookies["ASP.NET_SessionId"].Value = string.Empty;
                    Response.Cookies["ASP.NET_SessionId"].Expires = DateTime.Now.AddMonths(-20);
                }
                if (Request.Cookies["AuthToken"] != null)
                {
                    Response.Cookies["AuthToken"].Value = string.Empty;
                    Response.Cookies["AuthToken"].Expires = DateTime.Now.AddMonths(-20);
                } 
                Session["TID"] = null;
                Session["EID"] = null;
                Session["AID"] = null;

                Response.Redirect("~/Default.aspx");
    
            }
        }

        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }

}
