/*
 * Shows an employee the permit applications waiting at their designation, after checking the
 * session's designation and clearing any delegation assignments that are due. On first load
 * Page_Load checks the session and calls UpdateTime. It then undoes each active assignment record
 * that passes IsValidDate, picks which status list to query from the employee's assignment state,
 * and binds that list to gvPermit. The paging handler repeats the same query choice, so the two
 * must be kept in step. The link handlers act on one grid row, found through the clicked
 * LinkButton's NamingContainer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using System.Data.SqlClient;
using System.Data;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin.Employee
{
    public partial class AppStatus1 : System.Web.UI.Page
    {

        /// <summary>
        /// Set to "incoming" at the start of every request, postbacks included, because Page_Load
        /// runs before the click handlers; lnkView1_Click therefore always redirects with that
        /// value.
        /// </summary>
        public String astatus;
        protected void Page_Load(object sender, EventArgs e)
        {
            astatus = "incoming";
            if (!Page.IsPostBack)
            {
                // A missing designation means no signed-in employee, and Redirect ends the request
                // here, so the ToString calls below never run on null.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                if (((Session["Designation"].ToString() == "Weighbridge") || (Session["Designation"].ToString() == "Police")))
                {
                    Response.Redirect("SearchPermit.aspx");
                }

                // Only these eight designations may see this list; any other one is sent to the
                // dashboard.
                if ((Session["Designation"].ToString() != "ALC") && (Session["Designation"].ToString() != "ALE") && (Session["Designation"].ToString() != "DSE")
                    && (Session["Designation"].ToString() != "DPS") && (Session["Designation"].ToString() != "PS") && (Session["Designation"].ToString() != "DM")
                    && (Session["Designation"].ToString() != "Minister") && (Session["Designation"].ToString() != "Senior Engineer"))
                {
                    Response.Redirect("Dashboard.aspx");
                }

                if (Session["Designation"].ToString() == "DSE")
                {
                    // Column 8 of the grid is shown only to DSE users.
                    gvPermit.Columns[8].Visible = true;
                }
                else
                {
                    gvPermit.Columns[8].Visible = false;
                }

                UserDetails ud1 = new UserDetails();
                // Calls UpdateTime for the signed-in employee's ID before any assignment work.
                ud1.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                ud1.UpdateTime(ud1);

                NewPermit np = new NewPermit();
                UserDetails ud = new UserDetails();
                AUSer sd = new AUSer();
                string s = "";
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();
                sd.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
                ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                List<AUSer> AGetDetails = sd.GetAssignList(int.Parse(Session["EID"].ToString()), "Active");
                if (AGetDetails != null)
                {
                    // Each record that passes IsValidDate is undone in three steps: the delegating
                    // employee's delegation is cleared, the delegated status code is removed from
                    // the receiving employee's comma-separated designation list, and the record
                    // itself is marked deleted by its SNO.
                    foreach (AUSer sdd in AGetDetails)
                    {
                        if (sdd.IsValidDate(int.Parse(Session["EID"].ToString()), "Active"))
                        {
                            long Sno = sdd.SNO;
                            long str_frm_id = sdd.Assign_From;
                            long str_to_id = sdd.Assign_To;
                            UserDetails approvalRemark = ud.GetStatus(str_frm_id);
                            UserDetails approvalRemark1 = ud.GetStatus(str_to_id);
                            UserDetails assignDesi = ud.GetAssignDetails(str_to_id);
                            long str_frm = approvalRemark.Status_Code;
                            long str_to = approvalRemark1.Status_Code;
                            string newAssiDesi = assignDesi.Assign_Designation;
                            // Removes the delegated code together with one neighbouring comma.
                            // With single-digit codes, removing 5 from "3,5" finds index 2, and
                            // Remove(1, 2) leaves "3". For "5,3" the index is 0, so Remove(-1, 2)
                            // throws and the fallback Remove(0, 2) again leaves "3".
                            int index = newAssiDesi.IndexOf((str_frm).ToString());
                            if (index != -1)
                            {
                                try
                                {
                                    newAssiDesi = newAssiDesi.Remove(index - 1, 2);
                                }
                                catch (Exception ex)
                                {
                                    newAssiDesi = newAssiDesi.Remove(index, 2);
                                }
                            }
                            string[] array = newAssiDesi.Split(',');

                            ud.UpdateDelFromDetails(str_frm_id);
                            // If fewer than two entries remain, the receiving employee's delegated
                            // designations are cleared entirely; otherwise the shortened list is
                            // saved back to that employee.
                            if (array.Length < 2)
                            {
                                ud.UpdateDelToDetails(str_to_id);
                            }
                            else
                            {
                                ud.Emp_Details_ID = str_to_id;
                                ud.Assign_Designation = newAssiDesi;
                                ud.UpdateDelParToDetails(ud);

                            }
                            sd.UpdateDeleteAssignStatus(Sno);
                        }
                    }
                }

                List<NewPermit> lp1 = new List<NewPermit>();
                List<NewPermit> lp = new List<NewPermit>();
                List<NewPermit> l = new List<NewPermit>();
                // Read again after the loop, so it reflects the assignments just removed.
                UserDetails ud2 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                if (ud2 != null)
                {
                    s = ud2.Emp_Status;
                    // An Active assignment queries by the delegated designation list. InActive and
                    // any other status fall back to the session's own Status, and an employee with
                    // no assignment row uses CheckPDetails_I instead.
                    if (s == "Active")
                    {
                        lp1 = np.CheckPDetails(ud2.Assign_Designation);
                    }
                    else if (s == "InActive")
                    {
                        lp1 = np.CheckPDetails(Session["Status"].ToString());
                    }
                    else
                    {
                        lp1 = np.CheckPDetails(Session["Status"].ToString());
                    }
                }
                else
                {
                    lp1 = np.CheckPDetails_I(Session["Status"].ToString());
                }

                // lp keeps only the rows whose Status is exactly "Fee Paid".
                lp = lp1.FindAll(p => p.Status == "Fee Paid");

                if (astatus == "incoming")
                {
                    gvPermit.DataSource = lp1;
                    gvPermit.DataBind();
                }
                if (astatus == "dsecnt")
                {
                    gvPermit.DataSource = lp;
                    gvPermit.DataBind();
                }
            }

        }
        /// <summary>
        /// Typed access to the master page, so Page_Load can set its lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get { return (Default1_custom)base.Master; }
        }

        /// <summary>
        /// Calls EmployeeUpdateComments for the row's application number, then opens the comments
        /// page with that number passed through Utility.GetEncryptedData rather than as plain text.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus app = new ApplicationStatus();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label Id = (Label)row.FindControl("lblID");
            app.Application_No = int.Parse(Id.Text);
            app.EmployeeUpdateComments(app);
            Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(Id.Text));

        }

        /// <summary>
        /// Cancels the row's permit. The invoice is cancelled by permit number (the lnkView text),
        /// and a "Cancelled Application" comment is recorded by application number (lblID) with the
        /// current employee as auditor.
        /// </summary>
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            NewPermit p = new NewPermit();
            ApplicationStatus comments = new ApplicationStatus();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton PermitId = (LinkButton)row.FindControl("lnkView");
            Label IDD = (Label)row.FindControl("lblID");
            p.Permit_Application_No = PermitId.Text;
            p.UpdateInvoice_Cancel1(p);
            comments.Application_No = long.Parse(IDD.Text);
            comments.Status = "Cancelled Application";
            comments.Comments_From = "DSE";
            // This is a direct unboxing cast, so it succeeds only when the session holds a boxed
            // long; the other handlers parse Session["EID"] through ToString instead.
            comments.AuditBy = (long)Session["EID"];
            comments.UpdateComments(comments);
            Response.Redirect("AppStatus.aspx?status=" + Utility.GetEncryptedData(astatus));

        }



        /// <summary>
        /// For data rows whose third column reads "others" in any letter case, replaces that text
        /// with the permit's cargo details. The details are HTML-encoded because a cell's Text is
        /// rendered as markup.
        /// </summary>
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit n = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Any exception, such as a missing lblID label or a non-numeric ID, is swallowed,
                // and the row keeps its bound text.
                try
                {
                    string strID = ((Label)e.Row.FindControl("lblID")).Text;

                    TableCell cell = e.Row.Cells[2];
                    if (cell.Text.ToLower() == "others")
                    {
                        NewPermit cargoDetails = n.GePDetails(long.Parse(strID));

                        cell.Text = System.Web.HttpUtility.HtmlEncode(cargoDetails.Cargo_Details);
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }



        /// <summary>
        /// Rebinds the grid for the new page using the same designation and status choice as
        /// Page_Load, but without the assignment clean-up.
        /// </summary>
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            String s = "";
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit np = new NewPermit();
            UserDetails ud = new UserDetails();
            UserDetails ud2 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            if (ud2 != null)
            {
                s = ud2.Emp_Status;
                if (s == "Active")
                {
                    gvPermit.DataSource = np.CheckPDetails(ud2.Assign_Designation);
                    gvPermit.DataBind();
                }
                else if (s == "InActive")
                {
                    gvPermit.DataSource = np.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
                else
                {
                    gvPermit.DataSource = np.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
            }
            else
            {
                gvPermit.DataSource = np.CheckPDetails_I(Session["Status"].ToString());
                gvPermit.DataBind();
            }

        }

    }
}
