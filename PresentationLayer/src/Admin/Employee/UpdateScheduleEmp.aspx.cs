/*
 * Edits one travel schedule entry of a permit application. The pID and sid query values, decoded
 * with Utility.DecodeFrom64, pick the application and the schedule. The first load fills
 * breadcrumb links and the form from GetAppNo and GetScheduleNo. btnReg_Click reads both values
 * again, because the page object and its fields are rebuilt on each request, then saves through
 * UpdateSchedule and returns to ViewComments.aspx. Alert and Alert1 queue browser alerts through
 * ScriptManager.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Net.Mail;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin.Employee
{
    public partial class UpdateScheduleEmp : System.Web.UI.Page
    {
        #region Page Controls

        /// <summary>
        /// Typed access to the master page for the user name label; null under a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return base.Master as Default1_custom;
            }
        }
        /// <summary>
        /// Each stays 0 when its query value is absent; they are filled again on every use rather
        /// than kept in view state.
        /// </summary>
        public long pID;
        public long sid;
        #endregion
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");

            }
            // Weighbridge and Police users are sent to Dashboard1.aspx instead of this form.
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("Dashboard1.aspx");
            }
            // UpdateTime runs on every request here, postbacks included.
            UserDetails objUser = new UserDetails();
            objUser.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objUser.UpdateTime(objUser);
            if (!Page.IsPostBack)
            {
                
                if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                {
                    // Convert.ToInt32 throws FormatException if the decoded text is not a whole
                    // number.
                    pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                }
                if (!String.IsNullOrEmpty(Request.QueryString["sid"]))
                {
                    sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                Schedule_Emp objSchedule_Emp = new Schedule_Emp();
                Schedule_Emp objSch = objSchedule_Emp.GetAppNo(int.Parse(pID.ToString()));
                Schedule_Emp objAPP = objSchedule_Emp.GetScheduleNo(int.Parse(sid.ToString()));

                // With no application found, the form stays empty; the schedule fields are filled
                // only when both lookups return a record.
                if (objSch != null)
                {

                    // The labels render HTML, so these become breadcrumb links to the application
                    // view and back to this page.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";
                    lblusch.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='UpdateScheduleEmp.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Update Schedule for Employee</a>";
                    if (objAPP!=null)
                    {
                        lblApp.Text = objAPP.Application_No;
                        // ToShortDateString uses the server's current culture, and btnReg_Click
                        // reads the text back with Convert.ToDateTime under that culture.
                        txtFDate.Text = objAPP.Travel_Date.ToShortDateString();
                        txtFrom.Text = objAPP.Travel_From;
                        txtTo.Text = objAPP.Travel_To;
                        txtTFrom.Text = objAPP.Travel_Time_From;
                        txtTTo.Text = objAPP.Travel_Time_To;
                        txtDistance.Text = Convert.ToString(objAPP.Distance);
                        txtPlace.Text = objAPP.Parking_Place;
                    }
                    
                }
            }
        }
        #endregion

        #region Methods

        #endregion


        protected void btnReg_Click(object sender, EventArgs e)
        {
            // Proceeds only when the required-field and pattern validators have passed.
            if (Page.IsValid)
            {
                try
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    }
                    if (!String.IsNullOrEmpty(Request.QueryString["sid"]))
                    {
                        sid = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["sid"])));
                    }
                    // Saving needs an application ID; if pID is missing it stays 0 and nothing is
                    // saved.
                    if (pID > 0)
                    {
                        Schedule_Emp objSchedule_Emp = new Schedule_Emp();
                        Schedule_Emp objAPPNO = objSchedule_Emp.GetAppNo(int.Parse(pID.ToString()));

                        // Permit_NO takes the schedule ID from sid, and the application number
                        // comes from GetAppNo rather than from the form.
                        objSchedule_Emp.Permit_NO = sid;
                        objSchedule_Emp.Application_No = objAPPNO.Application_No;
                        objSchedule_Emp.Travel_Date = Convert.ToDateTime(txtFDate.Text);
                        objSchedule_Emp.Travel_From = txtFrom.Text.Trim();
                        objSchedule_Emp.Travel_To = txtTo.Text.Trim();
                        objSchedule_Emp.Travel_Time_From = txtTFrom.Text.Trim();
                        objSchedule_Emp.Travel_Time_To = txtTTo.Text.Trim();
                        // int.Parse throws on non-numeric distance text, and the catch below
                        // writes the message into the page.
                        objSchedule_Emp.Distance = int.Parse(txtDistance.Text.Trim());
                        objSchedule_Emp.Parking_Place = txtPlace.Text.Trim();
                        // The direct cast needs EID stored in the session as a boxed long; any
                        // other stored type throws InvalidCastException.
                        objSchedule_Emp.AuditBy = (long)Session["EID"];
                        objSchedule_Emp.UpdateSchedule(objSchedule_Emp);

                        Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }

        }
        /// <summary>
        /// Shows the message and then sends the browser to Dashboard.aspx. Alert and Alert1 share
        /// the key "MyApplication", and ScriptManager emits only one startup script per type and
        /// key, so only the first one registered in a request runs.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        /// <summary>
        /// Shows the message and leaves the browser on the current page.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
    }
}
