/*
 * Shows a dashboard that only employees whose session designation is DSE can stay on; other
 * designations are redirected to other pages. On every request, postbacks included, Page_Load sets
 * the visibility of the resend-control-number button from screen rights and counts pending control
 * numbers. It also processes active assignments that pass IsValidDate_Admin, binds the employee's
 * permit applications to gvPermit and fills C1..C7 with counts from today's midnight. The four
 * period buttons then recompute C1..C7 from an earlier start date. The public string fields hold
 * the formatted totals and quoted label and count lists, and the row links open comments or cancel
 * an application.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class Dashboard_DSE : System.Web.UI.Page
    {
        /// <summary>
        /// np serves every permit query and count in the handlers below; these objects are created
        /// once per page instance, so once per request.
        /// </summary>
        NewPermit np = new NewPermit();
        ApplicationStatus aps = new ApplicationStatus();
        Registration reg = new Registration();
        /// <summary>
        /// Status value that is encrypted into the AppStatus.aspx query string after a
        /// cancellation.
        /// </summary>
        public string astatus = "incoming";
        /// <summary>
        /// C1..C7 hold one GetAPPC result per status, in the fixed order used to build TransC;
        /// TRAC1 and WCC1 back the formatted TRAC and WCC strings.
        /// </summary>
        public long TRAC1 = 0, WCC1 = 0, D1 = 0, D2 = 0, D3 = 0, D4 = 0, D5 = 0, D6 = 0, D7 = 0, D8 = 0,
            C1 = 0, C2 = 0, C3 = 0, C4 = 0, C5 = 0, C6 = 0, C7 = 0;
        /// <summary>
        /// Public so inline expressions in the page markup can read them; Trans and TransC are
        /// comma-separated lists of seven double-quoted items, whose positions pair a label with a
        /// count.
        /// </summary>
        public string TRAC = string.Empty, WCC = string.Empty, Desig = string.Empty, DesigC = string.Empty,
                        Trans = string.Empty, TransC = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            #region Restricion
            // Checked first because every Session["Designation"].ToString() below would throw on
            // null; Response.Redirect(url) ends the response, so nothing after it runs for such a
            // request.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            ARights AR = new ARights();
            string emp_rcode = string.Empty;
            string Mcode = string.Empty;
            emp_rcode = Session["RCODE"].ToString();
            // The employee's screen record supplies the module code; if none is found, Mcode stays
            // empty and is still passed to GetScreen.
            ARights aa = AR.GetScreen_EMP_Trans(emp_rcode);
            if (aa != null)
            {
                Mcode = aa.MCode;
            }
            ARights ar = AR.GetScreen(emp_rcode, Mcode, "Resend Control No");
            // Hidden by default and shown when any one of the four rights for "Resend Control No"
            // differs from "N", e.g. View "Y" with the other three "N" is enough; a missing rights
            // record keeps it hidden.
            btnControl.Visible = false;
            if (ar != null)
            {
                if (ar.Add != "N" || ar.Update != "N" || ar.Delete != "N" || ar.View != "N")
                {
                    btnControl.Visible = true;
                }
            }
            #endregion
            // Weighbridge and Police go to SearchPermit.aspx, and designations outside the eight
            // listed go to Dashboard.aspx. The next check sends every remaining designation except
            // DSE there too, so only DSE reaches the data loading below.
            if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
            {
                Response.Redirect("SearchPermit.aspx");
            }
            else if (Session["Designation"].ToString() != "ALC" && Session["Designation"].ToString() != "ALE"
                    && Session["Designation"].ToString() != "DSE"
                    && Session["Designation"].ToString() != "DPS" && Session["Designation"].ToString() != "PS"
                    && Session["Designation"].ToString() != "DM" && Session["Designation"].ToString() != "Minister"
                    && Session["Designation"].ToString() != "Senior Engineer")
            {
                Response.Redirect("Dashboard.aspx");
            }
            if (Session["Designation"].ToString() == "DSE")
            {
                // Column index 8 is positional, so adding or reordering grid columns in the markup
                // changes which column this shows.
                gvPermit.Columns[8].Visible = true;

            }
            else
            {
                gvPermit.Columns[8].Visible = false;
                Response.Redirect("Dashboard.aspx");
            }
            List<NewPermit> Control;
            try
            {
                // TRAC is reset to "0" so it still has a value if the permit list loaded below is
                // null.
                TRAC1 = 0; TRAC = TRAC1.ToString("N0");
                Control = np.GetControl();
                if (Control != null)
                {
                    // A null list leaves WCC1 at 0; "N0" formats with group separators and no
                    // decimals, e.g. 1234 becomes "1,234" under an en-US culture.
                    WCC1 = Control.Count;
                }
                WCC = WCC1.ToString("N0");
                // Chart labels in the same order as C1..C7 in TransC; a new status must be added
                // to both lists at the same position.
                Trans = "\"" + "Approval for Payment" + "\"";
                Trans += ", \"" + "Waiting Control Number" + "\"";
                Trans += ", \"" + "Fee Paid" + "\"";
                Trans += ", \"" + "Issued Permit" + "\"";
                Trans += ", \"" + "Expired Invoice" + "\"";
                Trans += ", \"" + "Deleted Application" + "\"";
                Trans += ", \"" + "Cancelled Applications" + "\"";
            }
            catch (Exception ex)
            {
                // The exception text is written into the response and loading continues with the
                // values set before the failure.
                Response.Write(ex.ToString());
            }

            UserDetails log = new UserDetails();
            // Records activity time for the signed-in employee; int.Parse requires Session["EID"]
            // to hold an integer string.
            log.Emp_Details_ID = int.Parse(Session["EID"].ToString());
            log.UpdateTime(log);

            UserDetails ud = new UserDetails();
            AUSer Assign = new AUSer();
            string Status = "";
            lbldesi.Text = Session["Designation"].ToString() + " - ";
            Master.lbl_User = Session["EFullName"].ToString();
            Assign.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
            int i;
            ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            // Because Page_Load has no IsPostBack check, this cleanup runs on every request. For
            // each active assignment that passes IsValidDate_Admin("Active"), the code is stripped
            // from the assignee's designation list and the assignment is marked deleted.
            List<AUSer> lAssign = Assign.GetAssignList_Admin("Active");
            if (lAssign != null)
            {
                foreach (AUSer a in lAssign)
                {
                    if (a.IsValidDate_Admin("Active"))
                    {
                        long sno = a.SNO;
                        long Assign_From = a.Assign_From;
                        long Assign_To = a.Assign_To;
                        UserDetails udetails = ud.GetStatus(Assign_From);
                        UserDetails udetails1 = ud.GetStatus(Assign_To);
                        UserDetails udetails2 = ud.GetAssignDetails(Assign_To);

                        // Status code of the assigning employee; this is the value removed from
                        // the assignee's comma-separated designation list.
                        long Designation_Code = udetails.Status_Code;
                        long Designation_Code1 = udetails1.Status_Code;
                        string designation = udetails2.Assign_Designation;
                        string sd = "";
                        // Rebuilds the list without that code, e.g. "3,7,9" with code 7 gives
                        // "3,9", and "7" alone gives an empty string; comparison is exact text, so
                        // an entry such as " 7" with a space is kept.
                        string[] temp1 = designation.Split(',');
                        for (i = 0; i < temp1.Length; i++)
                        {
                            if (temp1[i].ToString() != Designation_Code.ToString())
                            {
                                if (string.IsNullOrEmpty(sd))
                                {
                                    sd = temp1[i].ToString();
                                }
                                else
                                {
                                    sd = sd + "," + temp1[i].ToString();
                                }
                            }
                        }
                        string[] temp2 = sd.Split(',');
                        ud.UpdateDelFromDetails(Assign_From);
                        // An empty or single-entry sd splits into fewer than two items and goes to
                        // UpdateDelToDetails; with two or more left, e.g. "3,9", the shortened
                        // list is written back through UpdateDelParToDetails.
                        if (temp2.Length < 2)
                        {
                            ud.UpdateDelToDetails(Assign_To);
                        }
                        else
                        {
                            // ud is shared across loop iterations and the lookups below, so these
                            // two fields stay overwritten after this call.
                            ud.Emp_Details_ID = Assign_To; ud.Assign_Designation = sd;
                            ud.UpdateDelParToDetails(ud);
                        }

                        Assign.UpdateDeleteAssignStatus(sno);
                    }
                }
            }

            List<NewPermit> Permit = new List<NewPermit>();
            List<NewPermit> WaitCon = new List<NewPermit>();
            List<NewPermit> PaymentCon = new List<NewPermit>();

            // An "Active" assignment queries permits by the assigned designation list, any other
            // Emp_Status uses Session["Status"], and no assignment record uses CheckPDetails_I.
            // gvPermit_PageIndexChanging repeats this choice and must stay in step with it.
            UserDetails AssignDetails = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (AssignDetails != null)
            {
                Status = AssignDetails.Emp_Status;

                if (Status == "Active")
                {
                    Permit = np.CheckPDetails(AssignDetails.Assign_Designation);
                }
                else if (Status == "InActive")
                {
                    Permit = np.CheckPDetails(Session["Status"].ToString());
                }
                else
                {
                    Permit = np.CheckPDetails(Session["Status"].ToString());
                }
            }
            else
            {

                Permit = np.CheckPDetails_I(Session["Status"].ToString());

            }
            gvPermit.DataSource = Permit;
            gvPermit.DataBind();
            if (Permit != null)
            {
                // Counts every permit bound, across all grid pages, not just the visible page.
                TRAC1 = Permit.Count;
                TRAC = TRAC1.ToString("N0");
            }
            // Round-tripping through ToShortDateString and DateTime.Parse drops the time of day,
            // giving today at midnight in the current culture's date format.
            DateTime FirstDate = System.DateTime.Now;
            string CurrentDate = FirstDate.ToShortDateString();
            DateTime FD = DateTime.Parse(CurrentDate);

            // Each count is a separate GetAPPC query taking a start date and a status string.
            C1 = np.GetAPPC(FD, "Approved for Payment")
                                ; C2 = np.GetAPPC(FD, "Waiting for Control No");
            C3 = np.GetAPPC(FD, "Fee Paid"); C4 = np.GetAPPC(FD, "Issued Permit");
            C5 = np.GetAPPC(FD, "Invoice Expired"); C6 = np.GetAPPC(FD, "Deleted"); C7 = np.GetAPPC(FD, "Cancelled");

            // Produces a list such as "4", "0", "2" and so on, each count in double quotes, in the
            // same order as the labels in Trans.
            TransC = "\"" + C1 + "\"";
            TransC = TransC + ", \"" + C2 + "\"";
            TransC = TransC + ", \"" + C3 + "\"";
            TransC = TransC + ", \"" + C4 + "\"";
            TransC = TransC + ", \"" + C5 + "\"";
            TransC = TransC + ", \"" + C6 + "\"";
            TransC = TransC + ", \"" + C7 + "\"";
        }


        #region DateTransactions
        /// <summary>
        /// Each period handler runs after Page_Load on its postback, overwriting the counts
        /// Page_Load just computed, and marks its own button active and the other three plain.
        /// </summary>
        protected void btnDay_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                // Same midnight-of-today start as Page_Load, so Day shows the counts of the first
                // load.
                DateTime FirstDate = System.DateTime.Now;
                string CurrentDate = FirstDate.ToShortDateString();
                DateTime FD = DateTime.Parse(CurrentDate);
                C1 = np.GetAPPC(FD, "Approved for Payment");
                C2 = np.GetAPPC(FD, "Waiting for Control No");
                C3 = np.GetAPPC(FD, "Fee Paid"); C4 = np.GetAPPC(FD, "Issued Permit");
                C5 = np.GetAPPC(FD, "Invoice Expired"); C6 = np.GetAPPC(FD, "Deleted"); C7 = np.GetAPPC(FD, "Cancelled");

                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";

            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        protected void btnWeek_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                DateTime CurrentDate = System.DateTime.Now;
                string FirstDate = CurrentDate.ToShortDateString();
                // Unlike Day, the start is seven days back with the current time of day kept, not
                // truncated to midnight.
                DateTime SD = System.DateTime.Now.AddDays(-7);
                C1 = np.GetAPPC(SD, "Approved for Payment")
                       ; C2 = np.GetAPPC(SD, "Waiting for Control No");
                C3 = np.GetAPPC(SD, "Fee Paid"); C4 = np.GetAPPC(SD, "Issued Permit");
                C5 = np.GetAPPC(SD, "Invoice Expired"); C6 = np.GetAPPC(SD, "Deleted"); C7 = np.GetAPPC(SD, "Cancelled");

                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        protected void btnMonth_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3";
                DateTime CurrentDate = System.DateTime.Now;
                string FirstDate = CurrentDate.ToShortDateString();
                // AddMonths clamps the day, so from the 31st it gives the last day of a shorter
                // previous month.
                DateTime SD = System.DateTime.Now.AddMonths(-1);
                C1 = np.GetAPPC(SD, "Approved for Payment");
                C2 = np.GetAPPC(SD, "Waiting for Control No");
                C3 = np.GetAPPC(SD, "Fee Paid"); C4 = np.GetAPPC(SD, "Issued Permit");
                C5 = np.GetAPPC(SD, "Invoice Expired"); C6 = np.GetAPPC(SD, "Deleted"); C7 = np.GetAPPC(SD, "Cancelled");

                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        protected void btnYear_Click(object sender, EventArgs e)
        {
            try
            {
                TransC = string.Empty;
                btnDay.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnWeek.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnMonth.CssClass = "btn btn-primary btn-sm px-xl-3";
                btnYear.CssClass = "btn btn-primary btn-sm px-xl-3 active";
                DateTime CurrentDate = System.DateTime.Now;
                string FirstDate = CurrentDate.ToShortDateString();
                // One year back with the time kept; from 29 February, AddYears gives 28 February.
                DateTime SD = System.DateTime.Now.AddYears(-1);
                C1 = np.GetAPPC(SD, "Approved for Payment");
                C2 = np.GetAPPC(SD, "Waiting for Control No");
                C3 = np.GetAPPC(SD, "Fee Paid"); C4 = np.GetAPPC(SD, "Issued Permit");
                C5 = np.GetAPPC(SD, "Invoice Expired"); C6 = np.GetAPPC(SD, "Deleted"); C7 = np.GetAPPC(SD, "Cancelled");

                TransC = "\"" + C1 + "\"";
                TransC = TransC + ", \"" + C2 + "\"";
                TransC = TransC + ", \"" + C3 + "\"";
                TransC = TransC + ", \"" + C4 + "\"";
                TransC = TransC + ", \"" + C5 + "\"";
                TransC = TransC + ", \"" + C6 + "\"";
                TransC = TransC + ", \"" + C7 + "\"";
            }
            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        #endregion
        #region Events
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus AS = new ApplicationStatus();
            // The clicked LinkButton's NamingContainer is its GridViewRow, where that row's lblID
            // label is found.
            GridViewRow grid = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID = (Label)grid.FindControl("lblID");
            AS.Application_No = int.Parse(lblID.Text);
            // The comment update runs before the redirect, and ViewComments receives the id
            // encrypted by Utility.GetEncryptedData; int.Parse throws if lblID is not an integer.
            AS.EmployeeUpdateComments(AS);

            Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(lblID.Text.ToString()));
        }
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            NewPermit NP = new NewPermit();
            ApplicationStatus AS = new ApplicationStatus();
            GridViewRow grid = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lnkView = (LinkButton)grid.FindControl("lnkView");
            Label lblID = (Label)grid.FindControl("lblID");
            // The invoice cancellation uses the lnkView link text as the application number, while
            // the status record below uses the numeric lblID.
            NP.Permit_Application_No = lnkView.Text;
            NP.UpdateInvoice_Cancel1(NP);

            AS.Application_No = long.Parse(lblID.Text);
            AS.Status = "Cancelled Application";
            AS.Comments_From = "DSE";
            // The direct cast needs Session["EID"] to hold a boxed long; elsewhere the value is
            // parsed from its string form.
            AS.AuditBy = (long)Session["EID"];
            AS.UpdateComments(AS);
            Response.Redirect("AppStatus.aspx?status=" + Utility.GetEncryptedData(astatus));
        }
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit NP = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // When cell index 2 reads "others" in any letter case, the row's Cargo_Details is
                // fetched and HTML-encoded into the cell; the empty catch leaves the bound text in
                // place on any parse or lookup failure.
                try
                {
                    string Id = ((Label)e.Row.FindControl("lblID")).Text;
                    TableCell tc = (e.Row.Cells[2]);
                    if (tc.Text.ToLower() == "others")
                    {
                        NewPermit npdetails = NP.GePDetails(long.Parse(Id));
                        tc.Text = System.Web.HttpUtility.HtmlEncode(npdetails.Cargo_Details);
                    }
                }
                catch { }
            }
        }
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            string Status = "";
            // Page_Load has already bound the grid on this postback; the new PageIndex is set
            // before rebinding from a fresh query.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit NP = new NewPermit();
            UserDetails ud = new UserDetails();
            UserDetails AssignDetails = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (AssignDetails != null)
            {
                Status = AssignDetails.Emp_Status;

                if (Status == "Active")
                {
                    gvPermit.DataSource = NP.CheckPDetails(AssignDetails.Assign_Designation);
                    gvPermit.DataBind();
                }
                else if (Status == "InActive")
                {
                    gvPermit.DataSource = NP.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
                else
                {
                    gvPermit.DataSource = NP.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
            }
            else
            {
                gvPermit.DataSource = NP.CheckPDetails_I(Session["Status"].ToString());
                gvPermit.DataBind();
            }
        }
        #endregion
        #region Transactions

        protected void btnTrans_Click(object sender, EventArgs e)
        {
            Response.Redirect("Trans.aspx");
        }
        protected void btnControl_Click(object sender, EventArgs e)
        {
            Response.Redirect("ContN.aspx");
        }
        #endregion
        /// <summary>
        /// Typed access to the master page, used by Page_Load to set lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }
    }
}
