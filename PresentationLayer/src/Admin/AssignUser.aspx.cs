/*
 * Assigns a from user to a to user for a date range and lists the current assignments. The from
 * list loads first, and choosing a from user reloads the to list based on that user's Status_Code.
 * Submitting refuses a from user who already has an assignment or whose Assign_Designation already
 * lists more than one code. Otherwise it saves the assignment, marks the from user InActive, and
 * marks the to user Active with a comma list of codes combining both users. The grid's link
 * reverses this by removing the from user's code from the to user's list and marking the
 * assignment deleted.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin;

public class AssignUser : System.Web.UI.Page
{
    protected global::System.Web.UI.UpdatePanel upAssignUser;

    protected global::System.Web.UI.WebControls.DropDownList ddlFUser;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFUser;

    protected global::System.Web.UI.WebControls.DropDownList ddlTUser;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTUser;

    protected global::System.Web.UI.WebControls.TextBox txtFDate;

    protected global::System.Web.UI.WebControls.ImageButton iPopup;

    protected global::AjaxControlToolkit.CalendarExtender Calendar1;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFDate;

    protected global::System.Web.UI.WebControls.CompareValidator cmpFDate;

    protected global::System.Web.UI.WebControls.TextBox txtTDate;

    protected global::System.Web.UI.WebControls.ImageButton iPopup1;

    protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

    protected global::System.Web.UI.WebControls.CompareValidator cmpVal;

    protected global::System.Web.UI.WebControls.Button btnReg;

    protected global::System.Web.UI.WebControls.Button btnCancel;

    protected global::System.Web.UI.WebControls.GridView gvAssign;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without an AID session value the visitor is redirected to the start page and the request
        // ends.
        if ((Session["AID"] == null))
        {
            Response.Redirect("~/Default.aspx");
        }

        // List filling and grid binding run only on the first request; later requests keep them in
        // view state.
        if ((Page.IsPostBack == false))
        {
            this.dynamicFUser();
            // No from user is chosen yet at this point, so dynamicTUser leaves only its prompt
            // item.
            this.dynamicTUser();
            this.Page.DataBind();
            this.cmpVal.Validate();
            BusinessLayer.BusinessEntities.Employee.AUSer auser = new BusinessLayer.BusinessEntities.Employee.AUSer();
            this.gvAssign.DataSource = auser.GetAssignUsers_Admin();
            this.gvAssign.DataBind();
        }
    }

    protected void btnReg_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            try
            {
                this.cmpVal.Validate();
                string designation = "";
                BusinessLayer.BusinessEntities.Employee.AUSer auser = new BusinessLayer.BusinessEntities.Employee.AUSer();
                BusinessLayer.BusinessEntities.Employee.UserDetails userdetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                // A true result is treated as the from user already having an assignment, so
                // nothing is changed.
                if ((auser.IsValidAssign(int.Parse(ddlFUser.SelectedValue)) == true))
                {
                    this.Alert1(this.Page, "You already assigned user, first delete the user then assign it");
                }
                else
                {
                    auser.From_Date = Convert.ToDateTime(txtFDate.Text);
                    auser.To_Date = Convert.ToDateTime(txtTDate.Text);
                    auser.Assign_From = int.Parse(ddlFUser.SelectedValue);
                    auser.Assign_To = int.Parse(ddlTUser.SelectedValue);
                    auser.Assign_Status = "Active";
                    auser.AuditBy = 0;
                    // Both lookups read the users' current Assign_Designation, a comma list of
                    // codes, and their Status_Code.
                    BusinessLayer.BusinessEntities.Employee.UserDetails userDetails = userdetails.GetAssignDetails(int.Parse(ddlFUser.SelectedValue));

                    BusinessLayer.BusinessEntities.Employee.UserDetails userDetails1 = userdetails.GetAssignDetails(int.Parse(ddlTUser.SelectedValue));
                    string AssignedUser = "";
                    if ((string.IsNullOrEmpty(userDetails.Assign_Designation) == false))
                    {
                        AssignedUser = userDetails.Assign_Designation;
                    }

                    // Splitting an empty string gives one empty element, so a from user with no
                    // list or a single code passes. Only a list containing a comma, such as
                    // "7,12", is refused.
                    string[] Auser = AssignedUser.Split(',');
                    if ((Auser.Length > 1))
                    {
                        this.Alert1(this.Page, "You cannot assined, Someboday assigned to you");
                    }
                    else
                    {
                        // The to user's new list is its own entry followed by the from user's
                        // entry. Each entry is the existing list if it is non-empty, otherwise the
                        // Status_Code. Example: to user code 7 with no list and from user code 12
                        // with no list gives "7,12"; if the to user already had "7,15", the result
                        // is "7,15,12".
                        if (((string.IsNullOrEmpty(userDetails1.Assign_Designation) == false) 
                                    && (string.IsNullOrEmpty(userDetails.Assign_Designation) == false)))
                        {
                            designation = userDetails1.Assign_Designation + ("," + userDetails.Assign_Designation);
                        }
                        else if (((string.IsNullOrEmpty(userDetails1.Assign_Designation) == true) 
                                    && (string.IsNullOrEmpty(userDetails.Assign_Designation) == true)))
                        {
                            designation = userDetails1.Status_Code + ("," + Convert.ToString(userDetails.Status_Code));
                        }
                        else if (((string.IsNullOrEmpty(userDetails1.Assign_Designation) == true) 
                                    && (string.IsNullOrEmpty(userDetails.Assign_Designation) == false)))
                        {
                            designation = userDetails1.Status_Code + ("," + userDetails.Assign_Designation);
                        }
                        else
                        {
                            designation = userDetails1.Assign_Designation + ("," + Convert.ToString(userDetails.Status_Code));
                        }

                        // Writes happen in this order: assignment row, from user set InActive,
                        // then to user set Active with the new list. The same userdetails object
                        // is reused, so Emp_Details_ID and Emp_Status are overwritten between the
                        // two update calls.
                        auser.AddAssignUser(auser);
                        userdetails.Emp_Details_ID = int.Parse(ddlFUser.SelectedValue);
                        userdetails.Emp_Status = "InActive";
                        userdetails.UpdateFAssignDetails(userdetails);
                        userdetails.Emp_Details_ID = int.Parse(ddlTUser.SelectedValue);
                        userdetails.Emp_Status = "Active";
                        userdetails.Assign_Designation = designation;
                        userdetails.UpdateTAssignDetails(userdetails);
                        // Alert2 reloads AssignUser.aspx, so both lists and the grid are rebuilt
                        // from fresh data.
                        this.Alert2(this.Page, "Assign user successfully added");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way through leaves earlier writes in place; only the message is
                // written to the response.
                Response.Write(ex.Message);
            }
        }
    }

    /// <summary>
    /// Deletes an assignment, despite its name. The grid row's lblID gives the assignment id,
    /// GetDelAssign returns its from and to users, and the to user's list is rebuilt without the
    /// from user's code. Example: with from code 12, the list "7,12" leaves "7" and "7,12,15"
    /// leaves "7,15".
    /// </summary>
    protected void lnkView_Click(object sender, EventArgs e)
    {
        BusinessLayer.BusinessEntities.Employee.AUSer auser = new BusinessLayer.BusinessEntities.Employee.AUSer();
        BusinessLayer.BusinessEntities.Employee.UserDetails userdetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
        GridViewRow row = ((GridViewRow)(((LinkButton)(sender)).NamingContainer));
        Label id = ((Label)(row.FindControl("lblID")));
        BusinessLayer.BusinessEntities.Employee.AUSer des_codes = auser.GetDelAssign(int.Parse(id.Text));
        // If no assignment is found, nothing is updated and no message is shown.
        if ((des_codes != null))
        {
            long AssignFrom = des_codes.Assign_From;
            long AssignTo = des_codes.Assign_To;
            BusinessLayer.BusinessEntities.Employee.UserDetails details = userdetails.GetStatus(AssignFrom);
            BusinessLayer.BusinessEntities.Employee.UserDetails details1 = userdetails.GetStatus(AssignTo);
            BusinessLayer.BusinessEntities.Employee.UserDetails details2 = userdetails.GetAssignDetails(AssignTo);
            // The code removed is the from user's Status_Code from GetStatus, compared as text
            // with each list entry.
            long assignFrom = details.Status_Code;
            long assignTo = details1.Status_Code;
            string userd = details2.Assign_Designation;
            string assignedUsers = "";
            // userd is split directly, so the to user needs a non-null Assign_Designation here.
            // Every entry equal to the from code is dropped, duplicates included.
            string[] AUser = userd.Split(',');

            for (int s = 0; (s < AUser.Length); s++)
            {
                if ((AUser[s].ToString() != assignFrom.ToString()))
                {
                    if ((string.IsNullOrEmpty(assignedUsers) == true))
                    {
                        assignedUsers = AUser[s].ToString();
                    }
                    else
                    {
                        assignedUsers = (assignedUsers + ("," + AUser[s].ToString()));
                    }
                }
            }

            // An empty result still splits into one element, so removing the last code also counts
            // as fewer than two.
            string[] AssignedUsers = assignedUsers.Split(',');
            userdetails.UpdateDelFromDetails(AssignFrom);
            // With one code or none left, UpdateDelToDetails is used; with two or more, the
            // remaining list is saved through UpdateDelParToDetails.
            if ((AssignedUsers.Length < 2))
            {
                userdetails.UpdateDelToDetails(AssignTo);
            }
            else
            {
                userdetails.Emp_Details_ID = AssignTo;
                userdetails.Assign_Designation = assignedUsers;
                userdetails.UpdateDelParToDetails(userdetails);
            }

            // The assignment row is marked deleted last, after both users are updated.
            auser.UpdateDeleteAssignStatus(int.Parse(id.Text));
            Alert2(Page, "Assigned user successfully deleted");
        }
    }

    /// <summary>
    /// The grid is bound in code, so each page change refetches all assignments and binds again at
    /// the new index.
    /// </summary>
    protected void gvAssign_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        this.gvAssign.PageIndex = e.NewPageIndex;
        BusinessLayer.BusinessEntities.Employee.AUSer auser = new BusinessLayer.BusinessEntities.Employee.AUSer();
        this.gvAssign.DataSource = auser.GetAssignUsers_Admin();
        this.gvAssign.DataBind();
    }

    /// <summary>
    /// Columns 2 and 3 hold the from and to dates. Convert.ToDateTime parses their text and
    /// ToShortDateString drops the time, both using the server's current culture. A cell that is
    /// not a date throws.
    /// </summary>
    protected void assignRowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.DataRow))
        {
            TableCell FromDate = e.Row.Cells[2];
            TableCell ToDate = e.Row.Cells[3];
            FromDate.Text = Convert.ToDateTime(FromDate.Text).ToShortDateString();
            ToDate.Text = Convert.ToDateTime(ToDate.Text).ToShortDateString();
        }
    }

    /// <summary>
    /// All three alerts use the key "MyApplication", so only the first one registered in a request
    /// is emitted. Alert goes to Dashboard.aspx, Alert1 stays on the page and Alert2 reloads this
    /// page.
    /// </summary>
    public void Alert(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');window.location=\'Dashboard.aspx\';");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
    }

    public void Alert1(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
    }

    public void Alert2(System.Web.UI.Page page, string message)
    {
        string script = (("alert(\'" + message) 
                    + "\');window.location=\'AssignUser.aspx\';");
        ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
    }

    /// <summary>
    /// Refills the from list with an empty-valued prompt item and one item per user from
    /// GetAssignUsers_From_Admin, each valued by Emp_Details_ID. A null list leaves only the
    /// prompt.
    /// </summary>
    public void dynamicFUser()
    {
        BusinessLayer.BusinessEntities.Employee.UserDetails userdetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
        List<BusinessLayer.BusinessEntities.Employee.UserDetails> user = userdetails.GetAssignUsers_From_Admin();
        this.ddlFUser.Items.Clear();
        this.ddlFUser.Items.Add(new ListItem("Select From User", ""));
        if ((user != null))
        {
            foreach (BusinessLayer.BusinessEntities.Employee.UserDetails users in user)
            {
                this.ddlFUser.Items.Add(new ListItem(users.Full_Name, Convert.ToString(users.Emp_Details_ID)));
            }
        }
    }

    /// <summary>
    /// Rebuilds the to list for the current from choice. With the prompt selected only the prompt
    /// remains; otherwise the from user's Status_Code and id select the candidates.
    /// </summary>
    public void dynamicTUser()
    {
        ddlTUser.Items.Clear();
        ddlTUser.Items.Add(new ListItem("Select To User", ""));
        if ((ddlFUser.SelectedValue != ""))
        {
            BusinessLayer.BusinessEntities.Employee.UserDetails userdetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
            BusinessLayer.BusinessEntities.Employee.UserDetails details = userdetails.GetStatus(int.Parse(ddlFUser.SelectedValue));
            List<BusinessLayer.BusinessEntities.Employee.UserDetails> user = userdetails.GetAssignUsers_To_Admin_New(details.Status_Code, int.Parse(ddlFUser.SelectedValue));
            if ((user != null))
            {
                foreach (BusinessLayer.BusinessEntities.Employee.UserDetails users in user)
                {
                    this.ddlTUser.Items.Add(new ListItem(users.Full_Name, Convert.ToString(users.Emp_Details_ID)));
                }
            }
        }
    }

    /// <summary>
    /// Each new from choice rebuilds the to list, which clears any earlier to selection.
    /// </summary>
    protected void ddlFUser_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.dynamicTUser();
    }

    public Default1_admin Master
    {
        get
        {
            return ((Default1_admin)(base.Master));
        }
    }
}
