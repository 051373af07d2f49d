/*
 * Code-behind for an admin page that creates, edits and deletes user accounts, listing existing
 * users in the gvDept grid with a radio button on each row. Page_Load turns away requests without
 * an "AID" session value and, on the first request only, fills the department, designation and
 * region lists and binds the grid. Choosing a row's radio button loads that user into the form,
 * and btnUpdate_Click saves the form back to that user, while btnSubmit_Click checks for
 * duplicates, stores a new user and emails the login details. The ddlRegion, ddlWBS and ddlWB
 * lists form a cascade in which each parent's selection decides the items loaded into the next.
 * Alert and Alert1 report results to the browser through a startup script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using BusinessLayer.Common;

namespace PresentationLayer.Admin
{
    public partial class SetupWP : System.Web.UI.Page
    {
        /// <summary>
        /// Page load funcion
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing "AID" session value sends the request to the site's default page before
            // any list or grid is loaded.
            if (Session["AID"] == null)
            {
                // Response.Redirect with one argument ends the response, so the code below does
                // not run for a request without a session.
                Response.Redirect("~/Default.aspx");
            }
            // The lists and grid are built only on the first request; on a postback their items
            // come back from view state, and rebuilding them here would clear the selections the
            // user just posted.
            if (!Page.IsPostBack)
            {
                dynamicDepartments();               
                dynamicDesignations();
                dynamicRegions();
                UserDetails UD = new UserDetails();
                gvDept.DataSource = UD.ListofUsers_New_WB();
                gvDept.DataBind();
            }
        }

        /// <summary>
        /// Event handler for the Submit button click event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    UserDetails UD = new UserDetails();
                    S_SMTP SMTP = new S_SMTP();
                    bool auth;

                    // IsAuthenticated_User returns true when the trimmed email is already
                    // registered; the checks below are tried in order, and only the first match is
                    // reported.
                    auth = UD.IsAuthenticated_User(txtEmailID.Text.Trim());
                    // auth2 is a count for the chosen designation; it feeds the designation check
                    // below.
                    int auth2 = UD.IsAuthenticatedDesig(ddlDesignation.SelectedValue);
                    // Check for email id duplication
                    if (auth == true)
                    {
                        Alert1(this.Page, "Email already exists, Please enter new one");
                    }
                    else if (UD.ValidateMobile(txtWork.Text.Trim()) == true)
                    {
                        Alert1(this.Page, "Mobile already exists, Please enter new one");
                    }
                    else if ((auth2 > 0 && ddlDesignation.SelectedValue != "ALC" && ddlDesignation.SelectedValue != "Weighbridge" && ddlDesignation.SelectedValue != "Police") || (auth2 > 1 && ddlDesignation.SelectedValue == "ALC"))
                    {
                        Alert1(this.Page, "Designation already exists, Please enter new one");
                    }
                    else
                    {
                        var designation = UD.ViewStatus(ddlDesignation.SelectedValue);

                        UD.Emp_No = txtEmpno.Text;
                        UD.Full_Name = txtFullName.Text;
                        UD.Designation = ddlDesignation.SelectedValue;
                        if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
                        {
                            // WorkStation is copied only for the Weighbridge and Police
                            // designations; for others it stays at its default.
                            UD.WorkStation = txtWorkstation.Text;
                        }
                        UD.Department = ddlDepartment.SelectedItem.Text;
                        // The department placeholder has the value "0", so submitting it gives a
                        // DeptID of 0 rather than a parse error.
                        UD.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        UD.Email_ID = txtEmailID.Text;
                        // The stored password goes through Utility.GetEncryptedData, while the
                        // mail body below uses the text as typed.
                        UD.Pwd = Utility.GetEncryptedData(txtPwd.Text);                        
                        UD.Mobile_Number = txtWork.Text.Trim();
                        if(designation !=null)
                            UD.Status_Code = designation.Status_Code;
                        // The placeholder items in the region, ddlWBS and ddlWB lists have the
                        // value "", so each block is skipped when nothing is chosen and those
                        // fields keep their defaults.
                        if (ddlRegion.SelectedValue != "")
                        {
                            UD.Region_ID = Convert.ToInt64(ddlRegion.SelectedValue);
                            UD.Region_Name = ddlRegion.SelectedItem.Text;
                        }
                        if (ddlWBS.SelectedValue != "")
                        {
                            UD.WBS_ID = Convert.ToInt64(ddlWBS.SelectedValue);
                            UD.WBS_Name = ddlWBS.SelectedItem.Text;
                        }
                        if (ddlWB.SelectedValue != "")
                        {
                            UD.WB_ID = ddlWB.SelectedValue;
                            UD.WB_Name = ddlWB.SelectedItem.Text;
                        }

                        // password as mail
                        string sendto = txtEmailID.Text.Trim();
                        string sendfrom = "";

                        SmtpClient client = new SmtpClient();

                        int Port = 0;
                        MailMessage msg = new MailMessage();
                        string subject = "EPermit Login Details";
                        var body = "Hello " + txtFullName.Text.Trim() + ",";
                        S_SMTP text1 = SMTP.getSMTPText();

                        body += "<br /><br />Your Email : " + txtEmailID.Text.Trim() + " and Password : " + txtPwd.Text + "";
                        body += "<br /><br />Thanks,<br />DSE<br />PELLEBEX (Works)";
                        if (text1 != null)
                        {
                            Port = int.Parse(text1.SMTP_Port);
                            sendfrom = text1.From_Address;
                            msg = new MailMessage(sendfrom, sendto, subject, body);
                            client = new SmtpClient(text1.SMTP_Address, Port);
                            client.UseDefaultCredentials = false;
                            client.EnableSsl = Convert.ToBoolean(text1.SSL_Enable);
                            // The stored SMTP password is passed through Utility.DecodeFrom64 and
                            // used together with the configured user name as the login for the
                            // mail server.
                            client.Credentials = new NetworkCredential(text1.SMTP_UName, Utility.DecodeFrom64(text1.SMTP_Password));
                        }

                        msg.IsBodyHtml = true;
                        // The user is added before the mail is sent, so a failure in Send leaves
                        // the account created; the catch then writes the error text and the
                        // success alert is not registered.
                        UD.AddUser(UD);
                        client.Send(msg);

                        // Alert also sends the browser back to SetupWP.aspx, which reloads the
                        // page fresh and so rebinds the grid with the new user.
                        Alert(this.Page, "New user successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the handler by writing its message straight into the
                    // response.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Event handler for the Update button click event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long empid = 0;
                    bool Not_Selected = true;

                    // The loop checks every row, so if more than one radio button were checked the
                    // last one would win; rbDept_CheckedChanged keeps the selection to one row.
                    foreach (GridViewRow R in gvDept.Rows)
                    {
                        RadioButton radiobutton = (RadioButton)R.FindControl("rbDept");

                        if (radiobutton.Checked)
                        {
                            // Cell 1 of each grid row holds the employee id as text; long.Parse
                            // throws for anything else, and the catch below reports it.
                            empid = long.Parse(R.Cells[1].Text);
                            Not_Selected = false;
                        }
                    }

                    if (!Not_Selected)
                    {
                        UserDetails UD = new UserDetails();
                        UserDetails UD1 = UD.GetEmpDetails(empid);
                        UD.Emp_Details_ID = empid;
                        // Only these contact, department, status and location fields are sent to
                        // UpdateEmpContact; employee number, designation, email and password are
                        // not part of an update.
                        UD.Full_Name = txtFullName.Text;
                        UD.Department = ddlDepartment.SelectedItem.Text;
                        UD.WorkStation = txtWorkstation.Text;
                        UD.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        UD.Mobile_Number = txtWork.Text.Trim();
                        // rblStatus is set from the user's record when the row is chosen,
                        // defaulting to "Active".
                        UD.Emp_Active = rblStatus.SelectedValue;
                        if (ddlRegion.SelectedValue != "")
                        {
                            UD.Region_ID = Convert.ToInt64(ddlRegion.SelectedValue);
                            UD.Region_Name = ddlRegion.SelectedItem.Text;
                        }
                        if (ddlWBS.SelectedValue != "")
                        {
                            UD.WBS_ID = Convert.ToInt64(ddlWBS.SelectedValue);
                            UD.WBS_Name = ddlWBS.SelectedItem.Text;
                        }
                        if (ddlWB.SelectedValue != "")
                        {
                            UD.WB_ID = ddlWB.SelectedValue;
                            UD.WB_Name = ddlWB.SelectedItem.Text;
                        }
                        UD.UpdateEmpContact(UD);
                        Alert(this.Page, "Employee information successfully updated");
                    }
                    else
                    {
                        Alert1(this.Page, "Please select the user");
                    }
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        #region POST Methods

        /// <summary>
        /// Grid view page index change event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e"> GridViewPageEventArgs</param>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page index must be set before rebinding, and the data is fetched again
            // because the grid is bound only on the first request in Page_Load.
            gvDept.PageIndex = e.NewPageIndex;
            UserDetails UD = new UserDetails();
            gvDept.DataSource = UD.ListofUsers_New_WB();
            gvDept.DataBind();
        }

        /// <summary>
        /// Grid view selection change event.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long empid = 0;
                // Each grid row is its own naming container, so the radio buttons do not clear one
                // another in the browser; unchecking all rows first and then checking the clicked
                // one keeps a single selection.
                foreach (GridViewRow R in gvDept.Rows)
                {
                    RadioButton radiobutton = (RadioButton)R.FindControl("rbDept");
                    radiobutton.Checked = false;
                }
                RadioButton rdNew = (RadioButton)sender;
                // The sender's NamingContainer is the row it sits in, which gives both the
                // matching radio button and the id in cell 1.
                GridViewRow gvClickRow = (GridViewRow)rdNew.NamingContainer;
                RadioButton rd = (RadioButton)gvClickRow.FindControl("rbDept");
                rd.Checked = true;

                empid = long.Parse(gvClickRow.Cells[1].Text);

                UserDetails UD = new UserDetails();

                // Clearing the cascade lists first means that a user without a saved region, or
                // with a designation other than Weighbridge or Police, does not keep the previous
                // user's selections.
                ddlRegion.ClearSelection();
                ddlWB.ClearSelection();
                ddlWBS.ClearSelection();
                UserDetails UD1 = UD.GetEmpDetails(empid);

                if (UD1 != null)
                {
                    // Employee number, designation and email are made read-only for an existing
                    // user, matching the fields btnUpdate_Click leaves out.
                    txtEmpno.ReadOnly = true;
                    txtDesignation.ReadOnly = true;
                    txtEmailID.ReadOnly = true;
                    txtEmpno.Text = UD1.Emp_No;
                    txtFullName.Text = UD1.Full_Name;
                    // A DropDownList throws when SelectedValue matches no item, and
                    // dynamicDesignations adds only Weighbridge and Police, so any other
                    // designation ends the handler through the empty catch with the fields set so
                    // far kept.
                    ddlDesignation.SelectedValue = UD1.Designation;
                    txtDesignation.Text = UD1.Designation;
                    ddlDepartment.SelectedValue = Convert.ToString(UD1.DeptID);
                    txtEmailID.Text = UD1.Email_ID;
                    txtWorkstation.Text = UD1.WorkStation;
                    txtWork.Text = UD1.Mobile_Number;

                    // The designation is shown as read-only text in place of the list, and its
                    // validator rfv5 is hidden along with the list.
                    txtDesignation.Visible = true;
                    ddlDesignation.Visible = false;
                    rfv5.Visible = false;

                    // The password rows are hidden because an update does not change the password.
                    trpass.Visible = false;
                    trhpass.Visible = false;
                    if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
                    {
                        if (! string.IsNullOrEmpty(UD1.Region_Name))
                        {
                            // Each parent value is selected before its child list is loaded, since
                            // dynamicWStations and dynamicWeighbridges read the parent's
                            // SelectedValue to choose what to fetch.
                            ddlRegion.SelectedValue = UD1.Region_ID.ToString();
                            dynamicWStations();
                            if (!string.IsNullOrEmpty(UD1.WBS_Name))
                            {
                                ddlWBS.SelectedValue = UD1.WBS_ID.ToString();
                                dynamicWeighbridges();
                                if (!string.IsNullOrEmpty(UD1.WB_Name))
                                {
                                    ddlWB.SelectedValue = UD1.WB_ID;
                                }
                            }
                        }
                        trws.Visible = false;
                        trhws.Visible = false;
                        rfvDepartment.Visible = false;
                    }
                    else
                    {
                        trws.Visible = false;
                        trhws.Visible = false;
                        rfvDepartment.Visible = true;
                    }
                    // An empty status in the record is shown as "Active" so the radio list always
                    // has a selection.
                    if (string.IsNullOrEmpty(UD1.Emp_Active))
                        rblStatus.SelectedValue = "Active";
                    else
                        rblStatus.SelectedValue = UD1.Emp_Active;
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Event handler for the Delete button click event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnDelete_Click(object sender, EventArgs e)
        {           
                // Unlike update and submit, this handler does not check Page.IsValid and has no
                // try block, so an unparsable id in cell 1 is not caught here.
                long empid = 0;
                bool Not_Selected = true;

                foreach (GridViewRow R in gvDept.Rows)
                {
                    RadioButton radiobutton = (RadioButton)R.FindControl("rbDept");

                    if (radiobutton.Checked)
                    {
                        empid = long.Parse(R.Cells[1].Text);
                        Not_Selected = false;
                    }
                }

                if (!Not_Selected)
                {                   
                        UserDetails UD = new UserDetails();
                        // After DeleteUser no message is registered and the grid is not rebound in
                        // this handler.
                        UD.DeleteUser(empid);
                }
                else
                {
                    Alert1(this.Page, "Please select the user");
                }
            
        }

        /// <summary>
        /// Event handler for the Cancel button click event.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event Arguments</param>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Redirecting to the page itself makes a fresh first request, which resets every field
            // and rebinds the grid through Page_Load.
            Response.Redirect("SetupWP.aspx");
        }

        #region Methods

        /// <summary>
        ///  JavaScript alert.
        ///  Public method for displaying JavaScript alert messages.
        /// </summary>
        /// <param name="page">Page</param>
        /// <param name="message">Message</param>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // After the alert the browser reloads SetupWP.aspx, which clears the form and shows
            // the updated grid.
            string script = "alert('" + message + "');window.location='SetupWP.aspx';";
            // Both alert methods register the key "ALPS" for the same type, so only the first
            // script registered in a request is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        ///  JavaScript alert.
        ///  Public method for displaying JavaScript alert messages.
        /// </summary>
        /// <param name="page">Page</param>
        /// <param name="message">Message</param>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            // Unlike Alert, this version stays on the page, so the user's entries are kept for
            // correction.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Weighbridges - dynamic binding.
        /// </summary>
        public void dynamicWeighbridges()
        {
            // The list is rebuilt from scratch with a "" placeholder, so earlier entries never
            // pile up.
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            WBS_Details WD = new WBS_Details();
            long bs = 0;
            // With the station placeholder selected, 0 is passed to GetWNames_Select.
            if (ddlWBS.SelectedValue == "")
            { bs = 0; }
            else
            { bs = long.Parse(ddlWBS.SelectedValue); }
            List<WBS_Details> ListWD = WD.GetWNames_Select(bs);
            if (ListWD != null)
            {
                foreach (WBS_Details w in ListWD)
                {
                    ddlWB.Items.Add(new ListItem(w.Wb_Name, w.WbID));
                }
            }
        }

        /// <summary>
        /// Regions - dynamic binding.
        /// </summary>
        public void dynamicRegions()
        {
            // All three cascade lists are reset together, so the child lists start with only their
            // placeholders until a region is chosen.
            ddlRegion.Items.Clear();
            ddlRegion.Items.Add(new ListItem("Select Region", ""));
            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new ListItem("Select Weighbridge Station", ""));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            Region R = new Region();
            List<Region> ListR = R.GetRegions();
            if (ListR != null)
            {
                foreach (Region r in ListR)
                {
                    ddlRegion.Items.Add(new ListItem(r.Region_Name, Convert.ToString(r.RegionID)));
                }
            }
        }

        /// <summary>
        /// Weighing Stations - dynamic binding.
        /// </summary>
        public void dynamicWStations()
        {
            // Changing the region resets both ddlWBS and ddlWB, because stations and their
            // weighbridges from the old region no longer apply.
            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new ListItem("Select Weighbridge Station", ""));
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            WBS WS = new WBS();
            long rs = 0;
            // With the region placeholder selected, 0 is passed to GetWStations_Select.
            if (ddlRegion.SelectedValue == "")
            { rs = 0; }
            else
            { rs = long.Parse(ddlRegion.SelectedValue); }
            List<WBS> ListWS = WS.GetWStations_Select(rs);
            if (ListWS != null)
            {
                foreach (WBS w in ListWS)
                {
                    ddlWBS.Items.Add(new ListItem(w.Wbs_Name, Convert.ToString(w.WbsID)));
                }
            }
        }

        #endregion

        #region Events        

        /// <summary>
        /// Region selection change event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the next level is reloaded here; dynamicWStations also clears ddlWB, so it
            // waits for a station choice.
            dynamicWStations();
        }

        /// <summary>
        /// Weighing Station selection change event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        protected void ddlWBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicWeighbridges();
        }
        #endregion

        /// <summary>
        /// Load Departments - dynamic binding.
        /// </summary>
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            // The department placeholder uses "0" rather than "", which lets btnSubmit_Click and
            // btnUpdate_Click parse it with int.Parse without failing.
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            Department DD = new Department();
            List<Department> ListDD = DD.GetDepartments();
            if (ListDD != null)
            {
                foreach (Department d in ListDD)
                {
                    ddlDepartment.Items.Add(new ListItem(d.Department_Name, Convert.ToString(d.DeptID)));
                }
            }
        }

        /// <summary>
        /// Load Designations - dynamic binding.
        /// </summary>
        public void dynamicDesignations()
        {
            ddlDesignation.Items.Clear();
            // Only designations whose code is "Weighbridge" or "Police" are added, so the form
            // offers just those two besides the "0" placeholder.
            ddlDesignation.Items.Add(new ListItem("Select Designation", "0"));

            Designation DD = new Designation();
            List<Designation> ListDD = DD.GetDesignations();
            if (ListDD != null)
            {
                foreach (Designation d in ListDD)
                {
                    if (d.Desig == "Weighbridge" || d.Desig == "Police")
                    {
                        ddlDesignation.Items.Add(new ListItem(d.Desig_Name, d.Desig));
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the department validator as the designation changes: rfvDepartment is
        /// turned off for Weighbridge and Police and on for any other value, while the trws and
        /// trhws rows are hidden in both branches.
        /// </summary>
        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
            {
                trws.Visible = false;
                trhws.Visible = false;
                rfvDepartment.Visible = false;
            }
            else
            {
                trws.Visible = false;
                trhws.Visible = false;
                rfvDepartment.Visible = true;
            }
        }
    }
}
