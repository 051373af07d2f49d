/*
 * Signs an employee out. When a session id is present, it first records the logout through
 * UserDetails.UpdateFlagF and Track_Emp.UpdateEmp. In either case it then empties and abandons the
 * session, expires the session and AuthToken cookies, and redirects to the start page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class Logout : System.Web.UI.Page //BasePage
    {
        #region Protected Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no EID there is no employee to record, so only the clearing runs. Its
            // Response.Redirect ends the request before the tracking code below.
            if (Session["EID"] == null)
            {
                //security
                Session.Clear();
                Session.RemoveAll();
                Session.Abandon();
                if (Request.Cookies["ASP.NET_SessionId"] != null)
                {
                    Response.Cookies["ASP.NET_SessionId"].Value = string.Empty;
                    // An expiry date in the past makes the browser discard the cookie.
                    Response.Cookies["ASP.NET_SessionId"].Expires = DateTime.Now.AddMonths(-20);
                }

                if (Request.Cookies["AuthToken"] != null)
                {
                    Response.Cookies["AuthToken"].Value = string.Empty;
                    Response.Cookies["AuthToken"].Expires = DateTime.Now.AddMonths(-20);
                }
                // These keys are set to null after Abandon because an abandoned session stays
                // readable until the current request ends.
                Session["TID"] = null;
                Session["EID"] = null;
                Session["AID"] = null;
                Response.Redirect("/Default.aspx");
            }
                UserDetails ud = new UserDetails();
                Track_Emp emp = new Track_Emp();
                // EID must parse as an int here and as a long below; both calls read the same
                // session value.
                ud.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                ud.UpdateFlagF(ud);
                emp.EID = long.Parse(Session["EID"].ToString());
                emp.UpdateEmp(emp);


                //security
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
        #endregion

        #region Properties
        #region Master Name Property
        public Default1_custom Master
        {
            get { return (Default1_custom)this.Page.Master; }
        }
        #endregion
        #endregion
    }
}
