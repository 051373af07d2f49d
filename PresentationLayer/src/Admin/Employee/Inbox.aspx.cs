/*
 * Shows the signed-in employee's inbox of permit applications in a grid, after sending away
 * employees whose designation has no inbox. Page_Load first settles delegations: for each active
 * assignment that passes IsValidDate, it removes the delegating employee's status code from the
 * delegate's comma-separated designation list and marks the assignment deleted. It then chooses
 * the grid's data source from the employee's assignment record, falling back to the Status session
 * value. gvPermit_PageIndexChanging repeats that choice when the user changes page. Row links open
 * comments or delete an application, and InbRowDataBound replaces an "others" cargo cell with the
 * stored cargo details.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Collections.Generic;
namespace PresentationLayer.Admin.Employee
{
    public partial class Inbox : System.Web.UI.Page //BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // All of this runs only on the first request. Postbacks from the grid's links and
            // pager are handled by their own event handlers.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                {
                    // Response.Redirect ends the response here, so the ToString calls below never
                    // run with a missing Designation.
                    Response.Redirect("~/Default.aspx");
                }
                // Weighbridge and Police users are sent to SearchPermit.aspx before the allow-list
                // check below runs.
                if (Session["Designation"].ToString() == "Weighbridge" || Session["Designation"].ToString() == "Police")
                {
                    Response.Redirect("SearchPermit.aspx");
                }
                // Only the eight designations listed here may see the inbox; any other designation
                // goes to the dashboard.
                if (Session["Designation"].ToString() != "ALC" && Session["Designation"].ToString() != "ALE" && Session["Designation"].ToString() != "DSE"
                    && Session["Designation"].ToString() != "DPS" && Session["Designation"].ToString() != "PS" && Session["Designation"].ToString() != "DM"
                    && Session["Designation"].ToString() != "Minister" && Session["Designation"].ToString() != "Senior Engineer") 
                {
                    Response.Redirect("Dashboard.aspx");
                }
                // The grid column at index 8 is visible only to DSE users. The index depends on
                // the column order in the page markup.
                if (Session["Designation"].ToString() == "DSE")
                {
                    gvPermit.Columns[8].Visible = true;
                  
                    
                }
                else
                {
                    gvPermit.Columns[8].Visible = false;
                }
                UserDetails up = new UserDetails();
                // UpdateTime is called with only the employee id set on a fresh UserDetails.
                up.Emp_Details_ID = int.Parse(Session["EID"].ToString());
                up.UpdateTime(up);



                NewPermit appDetails = new NewPermit();
                UserDetails ud = new UserDetails();
                AUSer aus = new AUSer();
                string ds = "";
                lbldesi.Text = Session["Designation"].ToString()+" - ";
                Master.lbl_User = Session["EFullName"].ToString();
                aus.GetAssign(int.Parse(Session["EID"].ToString()), "Active");
                ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                // A null list skips the whole delegation cleanup.
                List<AUSer> lAssignList = aus.GetAssignList(int.Parse(Session["EID"].ToString()), "Active");
                if (lAssignList != null)
                {
                    foreach (AUSer lAssign in lAssignList)
                    {
                        // Only assignments for which IsValidDate returns true for this employee
                        // and "Active" are settled; the others are left untouched.
                        if (lAssign.IsValidDate(int.Parse(Session["EID"].ToString()), "Active"))
                        {
                            long Assign_No = lAssign.SNO;
                            long fromAUser = lAssign.Assign_From;
                            long toAUser = lAssign.Assign_To;
                            UserDetails dfrom_s = ud.GetStatus(fromAUser);
                            UserDetails dto_s = ud.GetStatus(toAUser);
                            // The delegate (the to-user) supplies the designation list to trim,
                            // and GetStatus on the delegator supplies the code to remove from it.
                            UserDetails fromDetails = ud.GetAssignDetails(toAUser);
                            long desg_code = dfrom_s.Status_Code;
                            long to_code = dto_s.Status_Code;
                            string fromDetails_Desg = fromDetails.Assign_Designation;
                            string finalval = "";
                            // Rebuilds the delegate's list without the delegator's code, comparing
                            // as strings. With "3,5,7" and code 5 the result is "3,7"; with "5"
                            // alone the result is an empty string.
                            string[] fromval = fromDetails_Desg.Split(',');
                            for (int i = 0; i < fromval.Length; i++)
                            {

                                if (fromval[i].ToString() != desg_code.ToString())
                                {
                                    if (string.IsNullOrEmpty(finalval))
                                    {
                                        finalval = fromval[i].ToString();

                                    }
                                    else
                                    {
                                        finalval = finalval + ',' + fromval[i].ToString();
                                    }
                                }
                            }
                            // "3,7" splits into two entries and takes the partial update. A single
                            // remaining code, or an empty string (which splits into one empty
                            // entry), counts as fewer than two and goes to UpdateDelToDetails
                            // instead.
                            string[] dcode = finalval.Split(',');
                            // The delegator's record is updated before the delegate's, whichever
                            // branch follows.
                            ud.UpdateDelFromDetails(fromAUser);
                            if (dcode.Length < 2)
                            {
                                ud.UpdateDelToDetails(toAUser);
                            }
                            else
                            {
                                ud.Emp_Details_ID = toAUser;
                                ud.Assign_Designation = finalval;
                                ud.UpdateDelParToDetails(ud);
                            }
                            // The assignment is marked deleted last, after both employee records
                            // have been updated.
                            aus.UpdateDeleteAssignStatus(Assign_No);
                        }
                    }
                }
                
                 // Active employees see applications matching their assignment designation list.
                 // InActive and any other status fall back to Session["Status"]. An employee with
                 // no assignment record uses CheckPDetails_I with that same session value.
                 UserDetails details = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    string sa = "";
                    if (details != null)
                    {
                        sa = details.Emp_Status;
                        if (sa == "Active")
                        {
                            gvPermit.DataSource = appDetails.CheckPDetails(details.Assign_Designation);
                            gvPermit.DataBind();
                        }
                        else if (sa == "InActive")
                        {
                            gvPermit.DataSource = appDetails.CheckPDetails(Session["Status"].ToString());
                            gvPermit.DataBind();
                        }
                        else
                        {
                            gvPermit.DataSource = appDetails.CheckPDetails(Session["Status"].ToString());
                            gvPermit.DataBind();
                        }
                    }
                    else
                    {
                        gvPermit.DataSource = appDetails.CheckPDetails_I(Session["Status"].ToString());
                        gvPermit.DataBind();
                    }
                

            }
        }

        /// <summary>
        /// Finds the clicked row through the link's NamingContainer and records the view with
        /// EmployeeUpdateComments for that application number. It then opens ViewComments, passing
        /// the id through Utility.GetEncryptedData.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus au = new ApplicationStatus();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label lblID1 = (Label)row.FindControl("lblID");
            au.Application_No = int.Parse(lblID1.Text);
            au.EmployeeUpdateComments(au);
            Response.Redirect("ViewComments.aspx?pID=" + Utility.GetEncryptedData(lblID1.Text));
        }
        /// <summary>
        /// Cancels the row's application. The link text is the permit application number that
        /// UpdateInvoice_Cancel1 uses, and the lblID label gives the numeric id used for the
        /// comment entry.
        /// </summary>
        protected void lnkView1_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            ApplicationStatus au = new ApplicationStatus();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            LinkButton lnkView1 = (LinkButton)row.FindControl("lnkView");
            Label lblID = (Label)row.FindControl("lblID");

            np.Permit_Application_No = lnkView1.Text;
            np.UpdateInvoice_Cancel1(np);

            au.Application_No = long.Parse(lblID.Text);
            au.Status = "Deleted Application";
            // The comment is attributed to DSE whatever the current user's designation is.
            au.Comments_From = "DSE";
            au.AuditBy = (long)Session["EID"];
            au.UpdateComments(au);

            // Redirecting to Inbox.aspx reloads the page as a first request, so the grid is
            // rebuilt from fresh data.
            Response.Redirect("Inbox.aspx");
        }
        /// <summary>
        /// For data rows whose third cell reads "others" in any letter case, replaces the text with
        /// the application's cargo details. The details are HTML-encoded because the cell's Text is
        /// rendered as markup. Any failure, such as a non-numeric lblID or no matching record, is
        /// swallowed and leaves the cell unchanged.
        /// </summary>
        protected void InbRowDataBound(object sender, GridViewRowEventArgs e)
        {
            NewPermit np = new NewPermit();
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                try
                {
                    string lblID = ((System.Web.UI.WebControls.Label)e.Row.FindControl("lblID")).Text;
                    TableCell cell = e.Row.Cells[2];
                    if (cell.Text.ToLower() == "others")
                    {
                        NewPermit dset = np.GePDetails(long.Parse(lblID));
                        cell.Text = System.Web.HttpUtility.HtmlEncode(dset.Cargo_Details);
                    }
                }
                catch
                {

                }
            }

        }
        protected void gvPermit_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            string sa = "";
            // The grid keeps no data source across postbacks. So after setting the new page index,
            // the same data-source choice as Page_Load is made again and rebound, and the two
            // copies must be kept in step.
            gvPermit.PageIndex = e.NewPageIndex;
            NewPermit appDetails = new NewPermit();

            UserDetails ud = new UserDetails();
            UserDetails details = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
            
            if (details != null)
            {
                sa = details.Emp_Status;
                if (sa == "Active")
                {
                    gvPermit.DataSource = appDetails.CheckPDetails(details.Assign_Designation);
                    gvPermit.DataBind();
                }
                else if (sa == "InActive")
                {
                    gvPermit.DataSource = appDetails.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
                else
                {
                    gvPermit.DataSource = appDetails.CheckPDetails(Session["Status"].ToString());
                    gvPermit.DataBind();
                }
            }
            else
            {
                gvPermit.DataSource = appDetails.CheckPDetails_I(Session["Status"].ToString());
                gvPermit.DataBind();
            }

        }
        #region Master Property
        /// <summary>
        /// Gives typed access to the master page so Page_Load can set lbl_User. It hides
        /// Page.Master and throws an invalid cast if the page uses a different master type.
        /// </summary>
        public Default1_custom Master
        {

            get { return (Default1_custom)this.Page.Master; }
        }
        #endregion
    }
}
