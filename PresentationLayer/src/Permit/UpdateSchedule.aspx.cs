/*
 * Lets a logged-in transporter edit one travel schedule of its own permit application. The
 * application id (pID) and the schedule number (sid) both arrive encoded in the query string. On
 * first load the page checks ownership and the "Issued Permit" status and builds breadcrumb links.
 * It fills the form only when the stored schedule's Application_No matches the application's. On
 * submit, btnReg_Click reads both ids again and repeats the ownership check. It writes the form
 * back through UpdateSchedule, with SNO set to sid, and returns to Schedules.aspx for the
 * application.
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
    public partial class UpdateSchedule : System.Web.UI.Page
    {
        /// <summary>
        /// Application id from the query string. It is 0 when the value is missing and must be read
        /// again on each request that needs it.
        /// </summary>
        public long pID;
        /// <summary>
        /// Schedule number from the query string. Like pID, it is 0 when the value is missing and
        /// is not kept between requests.
        /// </summary>
        public long sid;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a contact in the session, the one-argument redirect ends the request before
            // Session["TID"] is parsed below.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Updates the transporter's time record on every request, including postbacks.
            BusinessLayer.BusinessEntities.Transporter.Registration r = new BusinessLayer.BusinessEntities.Transporter.Registration();
            r.Transporter_ID = int.Parse(Session["TID"].ToString());
            r.UpdateTime(r);

            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                // sid is decoded the same way as pID.
                if (!string.IsNullOrEmpty(Request.QueryString["sid"]))
                    sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));

                BusinessLayer.BusinessEntities.Transporter.NewPermit np = new NewPermit();
                BusinessLayer.BusinessEntities.Transporter.NewPermit n = np.GePDetails(pID);
                if (n != null && n.Transporter_ID.ToString() != Session["TID"].ToString())
                {
                    Response.Redirect("Dashboard.aspx");
                }

                Schedule s = new Schedule();
                // app gives the application number for pID and sc the stored schedule for sid.
                // They are compared below so that the form only shows a schedule belonging to this
                // application.
                Schedule app = s.GetAppNo(int.Parse(pID.ToString()));

                Schedule sc = s.GetScheduleNo(int.Parse(sid.ToString()));

                if (n != null)
                {
                    lblview.Text = "<font color='black'>" + "&nbsp;&gt;&gt;&nbsp;" + "</font>" + "<a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblsches.Text = "<font color='black'>" + "&nbsp;&gt;&gt;&nbsp;" + "</font>" + "<a class='navigationbar' href='Schedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Travel Schedules</a>";
                    // Schedules of an issued permit can't be edited here, and the redirect ends
                    // the request.
                    if (n.Status == "Issued Permit")
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    else
                    {
                        lblsch.Text = "<font color='black'>" + "&nbsp;&gt;&gt;&nbsp;" + "</font>" + "<a class='navigationbar' href='PermitSchedule.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Add Travel Schedule</a>";
                        // The update link carries both encoded ids, so following it reopens the
                        // same schedule.
                        lblsup.Text = "<font color='black'>" + "&nbsp;&gt;&gt;&nbsp;" + "</font>" + "<a class='navigationbar' href='UpdateSchedule.aspx?sid=" + Utility.GetEncryptedData(sid.ToString()) + "&pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Update Travel Schedule</a>";
                    }

                    // An unknown schedule number, or one from another application, leaves the form
                    // fields empty.
                    if (sc != null && sc.Application_No == app.Application_No)
                    {
                        lblApp.Text = sc.Application_No;

                        // ToShortDateString formats with the server's current culture, and
                        // Convert.ToDateTime on submit parses txtFDate with that same culture.
                        txtFDate.Text = sc.Travel_Date.ToShortDateString();
                        txtFrom.Text = sc.Travel_From;
                        txtTo.Text = sc.Travel_To;

                        txtTFrom.Text = sc.Travel_Time_From;
                        txtTTo.Text = sc.Travel_Time_To;
                        txtDistance.Text = Convert.ToString(sc.Distance);
                        txtPlace.Text = sc.Parking_Place;
                    }
                }


            }
        }

        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Both ids are read again because the values set in Page_Load are not kept
                    // across the postback.
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    if (!string.IsNullOrEmpty(Request.QueryString["sid"]))
                        sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));

                    NewPermit owner = new NewPermit().GePDetails(pID);
                    if (owner != null && owner.Transporter_ID.ToString() != Session["TID"].ToString())
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    if (pID > 0)
                    {
                        Schedule schedule = new Schedule();

                        Schedule app = schedule.GetAppNo(int.Parse(pID.ToString()));
                        // SNO carries the schedule number from the query string; with no sid it is
                        // 0.
                        schedule.SNO = sid;
                        // Application_No is taken from pID's application, not from the stored
                        // schedule.
                        schedule.Application_No = app.Application_No;
                        schedule.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                        schedule.Travel_From = txtFrom.Text.Trim();
                        schedule.Travel_To = txtTo.Text.Trim();

                        schedule.Travel_Time_From = txtTFrom.Text.Trim();
                        schedule.Travel_Time_To = txtTTo.Text.Trim();
                        // A non-numeric distance makes int.Parse throw; the catch then writes the
                        // message into the response and nothing is saved.
                        schedule.Distance = int.Parse(txtDistance.Text.Trim());
                        schedule.Parking_Place = txtPlace.Text.Trim();
                        schedule.AuditBy = (long)Session["TID"];

                        schedule.UpdateSchedule(schedule);

                        // After saving, the user goes back to this application's schedule list,
                        // and no alert is shown.
                        Response.Redirect("Schedules.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Registers a startup script keyed by the page type and "MyApplication" that shows message
        /// and then moves the browser to Dashboard.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Like Alert, but the browser stays on the page after the message.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        /// <summary>
        /// Typed access to the Default1 master page.
        /// </summary>
        public Default1 Master
        {
            get
            {
                return (Default1)base.Master;
            }
        }
    }
}
