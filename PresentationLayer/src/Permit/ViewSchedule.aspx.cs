/*
 * Shows a travel schedule of a logged-in transporter's permit application in read-only labels.
 * Page_Load checks the session, refreshes the time record and redirects non-owners, in the same
 * way as the other schedule pages. It then turns the encoded pID into an application number
 * through GetAppNo, fetches that application's schedule with GetSchedule, and copies the
 * schedule's fields into labels.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using System.Web.Mail;
using System.Media;
using System.Web.Mail;
using System.Net.Mail;
using System.Web.Security;
using System.Net.Security;
using System.Web.UI;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class ViewSchedule : System.Web.UI.Page
    {
        /// <summary>
        /// Application id decoded from the query string; 0 when absent.
        /// </summary>
        public long pID;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The redirect ends the request, so Session["TID"] is only parsed for logged-in users.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            BusinessLayer.BusinessEntities.Transporter.Registration r = new BusinessLayer.BusinessEntities.Transporter.Registration();
            r.Transporter_ID = int.Parse(Session["TID"].ToString());
            r.UpdateTime(r);

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));

                // Shows the contact name in the master page's user label.
                Master.lbl_User = Session["Contact"].ToString();

                NewPermit owner = new NewPermit().GePDetails(pID);
                // The string forms of the permit owner and the session transporter id must match,
                // or the user is sent to the dashboard.
                if (owner != null && owner.Transporter_ID.ToString() != Session["TID"].ToString())
                {
                    Response.Redirect("Dashboard.aspx");
                }
                BusinessLayer.BusinessEntities.Transporter.Schedule sc = new Schedule();

                BusinessLayer.BusinessEntities.Transporter.Schedule app = sc.GetAppNo(int.Parse(pID.ToString()));
                // GetSchedule is looked up by application number, so the query string needs no
                // schedule number. A null result leaves every label empty.
                BusinessLayer.BusinessEntities.Transporter.Schedule s = sc.GetSchedule(app.Application_No);
                if (s != null)
                {
                    lblApp.Text = s.Application_No;
                    // The date is shown in the server culture's short date format.
                    lblFDate.Text = s.Travel_Date.ToShortDateString();
                    lblFrom.Text = s.Travel_From;
                    lblTo.Text = s.Travel_To;

                    lblTFrom.Text = s.Travel_Time_From;
                    lblTTo.Text = s.Travel_Time_To;
                    lblDistance.Text = Convert.ToString(s.Distance);
                    lblPlace.Text = s.Parking_Place;



                }
            }

        }

        /// <summary>
        /// Shows message in an alert and then navigates to Dashboard.aspx, using the page type and
        /// "MyApplication" as the script key.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
    }
}
