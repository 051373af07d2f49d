/*
 * Records a new route survey. Page_Load requires a Designation in session, refreshes the
 * employee's activity time through UserDetails.UpdateTime on every request and shows the user name
 * on first load. btnReg_Click numbers the survey one past the last stored id, stores its date and
 * a validity date six months on, saves any uploaded report under Uploads/Route, calls AddRoute,
 * and then alerts and sends the browser to Dashboard.aspx.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using AjaxControlToolkit;

namespace PresentationLayer.Admin.Employee
{
    public class RouteSurvey : System.Web.UI.Page
    {
        protected UpdatePanel upRouteSurvey;
        protected TextBox txtRDetails;
        protected RequiredFieldValidator rfvRDetails;
        protected TextBox txtRDate;
        protected ImageButton iPopup;
        protected CalendarExtender Calendar1;
        protected RequiredFieldValidator rfvRDate;
        protected FileUpload fuRSR;
        protected RequiredFieldValidator rfvRSR;
        protected Button btnReg;
        protected Button btnCancel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            UserDetails objam = new UserDetails();
            // Session["EID"] must hold a value whose text parses as an int, or int.Parse throws
            // before the page renders.
            objam.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            objam.UpdateTime(objam);
            txtRDate.Attributes.Add("readonly", "readonly");
            if (!this.Page.IsPostBack)
            {
                Master.lbl_User = Session["EFullName"].ToString();
            }
        }

        protected void btnReg_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    Route objroute = new Route();

                    long Id = 0;
                    try
                    {
                        // Example: a last stored id of 500 gives SNo 501 and survey number RSN501;
                        // if the lookup throws, the fixed number in the catch is used instead.
                        Id = objroute.GetLastInsertedId() + 1;
                    }
                    catch
                    {
                        Id = 2341201;
                    }
                                        
                    objroute.SNo = Id;
                    objroute.Route_Survey_No = "RSN" + Id;

                    objroute.Route_Details = txtRDetails.Text;
                    objroute.Route_Survey_Date = Convert.ToDateTime(txtRDate.Text);
                    // AddMonths keeps the day of month but moves it to the last day when the
                    // target month is shorter.
                    objroute.Valid_Date = Convert.ToDateTime(txtRDate.Text).AddMonths(6);

                if (fuRSR.HasFile)
                {
                    string filename = Path.GetFileName(fuRSR.FileName);
                    // The type check comes before SaveAs, so a blocked extension ends the click
                    // with an alert and neither the file nor the survey is stored.
                    if (IsServerExecutableFile(filename))
                    {
                        Alert1(this.Page, "This file type is not allowed");
                        return;
                    }
                    fuRSR.SaveAs(Server.MapPath("~/Uploads/Route/") + "RSN" + Id + "_" + filename);
                    objroute.Route_Survey_LInk_Report = "RSN" + Id + "_" + filename;
                }

                // The unboxing cast needs Session["EID"] to hold a long; any other stored type
                // throws InvalidCastException, which the catch below reports.
                objroute.AuditBy = (long)Session["EID"];

                objroute.AddRoute(objroute);

                    Alert(this.Page, "Route servey successfully added");
                    
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        private static bool IsServerExecutableFile(string filename)
        {
            // Example: "plan.ASPX. " is trimmed to "plan.ASPX" and lowercased to ".aspx", which is
            // in the list; "plan.pdf" gives ".pdf" and passes.
            string ext = Path.GetExtension(filename.TrimEnd('.', ' ')).ToLowerInvariant();
            string[] blocked = { ".aspx", ".asp", ".ascx", ".ashx", ".asmx", ".asax", ".asa", ".axd", ".svc", ".config",
                ".cs", ".vb", ".cshtml", ".vbhtml", ".master", ".rem", ".soap", ".cer", ".cdx", ".shtml", ".shtm", ".stm",
                ".exe", ".dll", ".bat", ".cmd", ".php", ".jsp", ".pl", ".cgi", ".ps1" };
            return Array.IndexOf(blocked, ext) >= 0;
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
