/*
 * Edits one travel schedule of a permit application. Page_Load applies the Designation checks and
 * activity refresh used by Schedules, and on first load decodes pID and sid, looks up the
 * application number and the schedule, and fills the breadcrumbs and form. btnReg_Click decodes
 * both ids again, builds a Schedule from the trimmed form values with SNO set to sid, saves it
 * with UpdateSchedule and redirects to ViewComments.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using AjaxControlToolkit;

namespace PresentationLayer.Admin.Employee
{
    public class UpdateSchedule : System.Web.UI.Page
    {
        /// <summary>
        /// Both ids are set only from the query string and a new page object is built per request,
        /// so they start at 0 on every postback.
        /// </summary>
        public long pID;
        public long sid;
        protected Label lblview;
        protected Label lblusch;
        protected Label lbldesi;
        protected Label lblApp;
        protected TextBox txtFDate;
        protected ImageButton iPopup;
        protected CalendarExtender Calendar1;
        protected RequiredFieldValidator rfvFDate;
        protected TextBox txtFrom;
        protected RequiredFieldValidator rfvFrom;
        protected TextBox txtTo;
        protected RequiredFieldValidator rfvTo;
        protected TextBox txtTFrom;
        protected RequiredFieldValidator rfvTFrom;
        protected RegularExpressionValidator revTFrom;
        protected TextBox txtTTo;
        protected RequiredFieldValidator rfvTTo;
        protected RegularExpressionValidator revTTo;
        protected TextBox txtDistance;
        protected RequiredFieldValidator rfvDistance;
        protected RegularExpressionValidator revDistance;
        protected TextBox txtPlace;
        protected RequiredFieldValidator rfvPlace;
        protected Button btnReg;
        protected Button btnCancel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("Dashboard1.aspx");
            }
            UserDetails objam = new UserDetails();
            objam.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objam.UpdateTime(objam);
            if (!Page.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // Each query value is passed through DecodeFrom64 and must parse as an int;
                    // the values come from the encoded links built in Schedules.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                if (!string.IsNullOrEmpty(Request.QueryString["sid"]))
                {
                    sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Schedule obja = new Schedule();
                Schedule result = obja.GetAppNo(int.Parse(pID.ToString()));

                // Both lookups run before either result is checked; the form is filled only when
                // the application and the schedule are both found, so an unknown sid leaves it
                // blank.
                Schedule result1 = obja.GetScheduleNo(int.Parse(sid.ToString()));

                if (result != null)
                {
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblusch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='UpdateSchedule.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Update Schedule</a>";
                    if (result1 != null)
                    {
                        lblApp.Text = result1.Application_No;
                        DateTime a = result1.Travel_Date;
                        // The date is written in the current culture's short form, which
                        // Convert.ToDateTime in btnReg_Click reads back under the same culture.
                        txtFDate.Text = a.ToShortDateString();
                        txtFrom.Text = result1.Travel_From;
                        txtTo.Text = result1.Travel_To;
                        txtTFrom.Text = result1.Travel_Time_From;
                        txtTTo.Text = result1.Travel_Time_To;
                        txtDistance.Text = Convert.ToString(result1.Distance);
                        txtPlace.Text = result1.Parking_Place;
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
                    // Decoded again because the Page_Load decode runs only on the first request; a
                    // postback posts to the same URL, so the query string still carries both ids.
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    }
                    if (!string.IsNullOrEmpty(Request.QueryString["sid"]))
                    {
                        sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));
                    }
                    // With no pID nothing is saved and the form simply re-renders.
                    if (pID > 0)
                    {
                        Schedule objcus = new Schedule();
                        // If GetAppNo finds nothing, reading Result.Application_No throws
                        // NullReferenceException, which the catch writes to the response.
                        Schedule Result = objcus.GetAppNo(int.Parse(pID.ToString()));
                        objcus.SNO = sid;
                        // The application number is fetched again from pID rather than read from
                        // the lblApp label.
                        objcus.Application_No = Result.Application_No;
                        objcus.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                        objcus.Travel_From = txtFrom.Text.Trim();
                        objcus.Travel_To = txtTo.Text.Trim();
                        objcus.Travel_Time_From = txtTFrom.Text.Trim();
                        objcus.Travel_Time_To = txtTTo.Text.Trim();
                        // int.Parse throws on a distance that is not a whole number within int
                        // range, and the catch reports it.
                        objcus.Distance = int.Parse(txtDistance.Text.Trim());
                        objcus.Parking_Place = txtPlace.Text.Trim();
                        // The unboxing cast needs Session["EID"] to hold a long; another stored
                        // type throws InvalidCastException.
                        objcus.AuditBy = (long)Session["EID"];
                        objcus.UpdateSchedule(objcus);
                        Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }
        public void Alert(System.Web.UI.Page page, string message)
        {
            // Alert shows the message then opens Dashboard.aspx; Alert1 only shows it. Both share
            // the key MyApplication, so only the first registered on a request is added.
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        public Default1_custom Master
        {
            get
            {
                return ((Default1_custom)base.Master);
            }
        }

    }
}
