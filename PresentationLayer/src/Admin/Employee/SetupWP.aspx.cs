/*
 * Lets an administrator create and edit user accounts with the Weighbridge or Police designation,
 * delete them, and list them. On the first request, Page_Load checks the session, fills the
 * department, designation and region lists, and binds the user grid. Choosing a row's radio button
 * loads that user into the form and locks the identity fields. Update and Delete find the selected
 * user again by scanning the grid's radio buttons and reading the ID from the row's second cell.
 * Submit checks that the email, mobile number and designation are unique, stores the new user, and
 * mails the login details. The region, station and weighbridge lists form a cascade that is
 * rebuilt from the parent selection whenever a parent changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Net.Mail;

using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Admin;
using System.Net;


namespace PresentationLayer.Admin.Employee
{
    public partial class SetupWP : System.Web.UI.Page
    {
        /// <summary>
        /// Setup runs only on the first GET. On postbacks the dropdown items and grid rows come
        /// back from view state, so rebinding here would reset the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Response.Redirect(string) ends the response at once, so an anonymous request
                // never reaches the session reads below.
                if (Session["Designation"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                // Master is the typed property at the end of this class. A missing EFullName
                // session value throws here.
                Master.lbl_User = Session["EFullName"].ToString ();
                // dynamicRegions also resets the station and weighbridge lists to their
                // placeholders, so every list starts in a consistent state.
                dynamicDepartments();
                dynamicDesignations();
                dynamicRegions();
                UserDetails emp = new UserDetails();
                // The grid reads from the same source as gvDept_PageIndexChanging, so the pages
                // stay in step.
                gvDept.DataSource = emp.ListofUsers_New_WB();
                gvDept.DataBind(); 
            }
        }


        /// <summary>
        /// The checks run in a fixed order: email, then mobile, then designation. The first one
        /// that fails shows a popup that leaves the form filled in, and nothing is stored.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    UserDetails emp = new UserDetails();
                    S_SMTP s_smtp = new S_SMTP();

                    Boolean isUserExist = emp.IsAuthenticated_User(txtEmailID.Text.Trim());

                    // The check below compares this number with 0 and 1 depending on the
                    // designation.
                    int validateDesig = emp.IsAuthenticatedDesig(ddlDesignation.SelectedValue);
                    if (isUserExist == true)
                    {
                        Alert1(this.Page, "Email already exists, Please enter new one");
                    }
                    else if (emp.ValidateMobile(txtWork.Text.Trim()))
                    {
                        Alert1(this.Page, "Mobile already exists, Please enter new one");
                    }
                    else if (validateDesig > 0 && ddlDesignation.SelectedValue != "ALC" && ddlDesignation.SelectedValue != "Weighbridge"
                        && ddlDesignation.SelectedValue != "Police" || validateDesig > 1 && ddlDesignation.SelectedValue == "ALC")
                    {
                        // In the condition above, && binds tighter than ||, so it reads (value > 0
                        // and designation not ALC, Weighbridge or Police) or (value > 1 and ALC).
                        // For example, "Weighbridge" with 5 fails both clauses and passes, while
                        // "ALC" with 1 passes and "ALC" with 2 is rejected.
                        Alert1(this.Page, "Designation already exists, Please enter new one");
                    }

                    else
                    {
                        // Status_Code is copied from the designation's record only when one is
                        // found. Otherwise it keeps its default.
                        UserDetails lstStatus = emp.ViewStatus(ddlDesignation.SelectedValue);
                        emp.Emp_No = txtEmpno.Text;
                        emp.Full_Name = txtFullName.Text;
                        emp.Designation = ddlDesignation.SelectedValue;
                        
                        // WorkStation is set only for these two designations. Any other value
                        // leaves it unset on the new user.
                        if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police" )
                        {
                            emp.WorkStation = txtWorkstation.Text;
                        }
                        emp.Department = ddlDepartment.SelectedItem.Text;
                        // The department placeholder has the value "0", so this parse succeeds
                        // even when no department is chosen.
                        emp.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        emp.Email_ID = txtEmailID.Text;
                        // Only the encrypted form is stored on the entity. The plain text from
                        // txtPwd is used again only in the mail body.
                        emp.Pwd = Utility.GetEncryptedData(txtPwd.Text);
                        emp.Mobile_Number = txtWork.Text.Trim();
                        if (lstStatus != null)
                        {
                            emp.Status_Code = lstStatus.Status_Code;
                        }

                        // A missing EID session value throws a NullReferenceException here. The
                        // catch below handles it before AddUser runs.
                        emp.AuditBy = long.Parse(Session["EID"].ToString());

                        
                        // Each cascade placeholder has the value "", so an unchosen level leaves
                        // its ID and name unset rather than failing in long.Parse.
                        if (ddlRegion.SelectedValue != "")
                        {
                            emp.Region_ID = long.Parse(ddlRegion.SelectedValue);
                            emp.Region_Name = ddlRegion.SelectedItem.Text;
                        }
                        if (ddlWBS.SelectedValue != "")
                        {
                            emp.WBS_ID = long.Parse(ddlWBS.SelectedValue);
                            emp.WBS_Name = ddlWBS.SelectedItem.Text;
                        }
                        if (ddlWB.SelectedValue != "")
                        {
                            // The weighbridge ID is kept as a string, unlike the numeric region
                            // and station IDs.
                            emp.WB_ID = ddlWB.SelectedValue;
                            emp.WB_Name = ddlWB.SelectedItem.Text;
                        }
                       
                        
                        string toMailId = txtEmailID.Text.Trim();
                        string fromMailId = "";
                        // If getSMTPText returns null, this default client and the empty message
                        // created below are the ones used at Send.
                        SmtpClient smtpClient = new SmtpClient();
                        int smtpPort = 0;

                        MailMessage mailMessage = new MailMessage();
                        string subject = "EPermit Login Details";
                        // The user's text is HTML-encoded because the body is sent as HTML
                        // (IsBodyHtml is set below), so markup in a name shows as text.
                        string body = "Hello " + HttpUtility.HtmlEncode(txtFullName.Text.Trim()) + ",";

                        body += "<br /><br />Your Email : " + HttpUtility.HtmlEncode(txtEmailID.Text.Trim()) + " and Password : " + HttpUtility.HtmlEncode(txtPwd.Text);
                        body += "<br /><br />Thanks,<br />Permit Desk<br />Transport Authority";

                        S_SMTP Item = s_smtp.getSMTPText();
                        if (Item != null)
                        {
                            // A non-numeric port throws FormatException here. This happens before
                            // AddUser, so no user is stored in that case.
                            smtpPort = int.Parse(Item.SMTP_Port);
                            fromMailId = Item.From_Address;

                            mailMessage = new MailMessage(fromMailId,
                                    toMailId, subject, body);

                            smtpClient = new SmtpClient(Item.SMTP_Address, smtpPort);


                            smtpClient.UseDefaultCredentials = false;
                            smtpClient.EnableSsl = Convert.ToBoolean(Item.SSL_Enable);
                            // The stored SMTP password is passed through Utility.DecodeFrom64
                            // before it becomes the credential.
                            smtpClient.Credentials = new
                                    NetworkCredential(Item.SMTP_UName,
                                     Utility.DecodeFrom64(Item.SMTP_Password)
                                    );

                        }

                        mailMessage.IsBodyHtml = true;
                        // The user is stored before the mail is sent. If Send throws, the account
                        // already exists, but the success popup is skipped and the exception
                        // message is written instead.
                        emp.AddUser(emp);
                        smtpClient.Send(mailMessage);
                        // Alert reloads SetupWP.aspx after the popup, so the form and grid are
                        // rebuilt from scratch.
                        Alert(this.Page, "New user successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Every failure in this handler is reported only by writing the exception
                    // message into the response.
                    Response.Write(ex.Message);
                }
            }


        }

        /// <summary>
        /// The radio buttons are scanned to find the selection. If several rows were checked, the
        /// last one wins because each match overwrites Emp_Details_ID. flag stays true when none is
        /// checked.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    long Emp_Details_ID = 0;
                    Boolean flag = true;


                    foreach (GridViewRow row in gvDept.Rows)
                    {

                        RadioButton rb = (RadioButton)row.FindControl("rbDept");
                        if (rb.Checked)
                        {
                            // Cell 1 must hold the numeric ID as plain text. Any other content
                            // makes long.Parse throw, and the catch below handles it.
                            Emp_Details_ID = long.Parse(row.Cells[1].Text);
                            flag = false;
                        }
                    }



                    if (!flag)
                    {
                        UserDetails emp = new UserDetails();
                        string mobile = "";
                        Boolean flg = true;
                        
                        // The stored mobile number is fetched so that an unchanged number skips
                        // ValidateMobile, which could otherwise match the employee's own record
                        // and block the update.
                        UserDetails empMobile = emp.GetEmpDetails (Emp_Details_ID);
                        if (empMobile != null)
                        {
                            mobile = empMobile.Mobile_Number;
                        }
                        if (mobile == txtWork.Text.Trim())
                        {
                            flg = false;
                        }

                        // Both branches build the same update. They differ only in whether the
                        // mobile number is checked for uniqueness first.
                        if (flg)
                        {

                            if (emp.ValidateMobile(txtWork.Text.Trim()))
                            {
                                Alert1(this.Page, "Mobile already exists, Please enter new one");
                            }

                            else
                            {
                                emp.Emp_Details_ID = Emp_Details_ID;
                                emp.Full_Name = txtFullName.Text;
                                emp.Department = ddlDepartment.SelectedItem.Text;
                                // Unlike Submit, WorkStation is copied for every designation.
                                // Email, employee number, designation and password are never set,
                                // matching the fields that rbDept_CheckedChanged locks or hides.
                                emp.WorkStation = txtWorkstation.Text;
                                emp.DeptID = int.Parse(ddlDepartment.SelectedValue);
                                emp.Mobile_Number = txtWork.Text.Trim();
                                emp.Emp_Active = rblStatus.SelectedValue;


                                if (ddlRegion.SelectedValue != "")
                                {
                                    emp.Region_ID = Int64.Parse(ddlRegion.SelectedValue);
                                    emp.Region_Name = ddlRegion.SelectedItem.Text;
                                }
                                if (ddlWBS.SelectedValue != "")
                                {
                                    emp.WBS_ID = long.Parse(ddlWBS.SelectedValue);
                                    emp.WBS_Name = ddlWBS.SelectedItem.Text;
                                }
                                if (ddlWB.SelectedValue != "")
                                {
                                    emp.WB_ID = ddlWB.SelectedValue;
                                    emp.WB_Name = ddlWB.SelectedItem.Text;
                                }

                                // The status comes from rblStatus, so this call also activates or
                                // deactivates the account.
                                emp.UpdateEmpContact(emp);

                                Alert(this.Page, "Employee information successfully updated");
                            }
                        }
                        else
                        {
                            emp.Emp_Details_ID = Emp_Details_ID;
                            emp.Full_Name = txtFullName.Text;
                            emp.Department = ddlDepartment.SelectedItem.Text;
                            emp.WorkStation = txtWorkstation.Text;
                            emp.DeptID = int.Parse(ddlDepartment.SelectedValue);
                            emp.Mobile_Number = txtWork.Text.Trim();
                            emp.Emp_Active = rblStatus.SelectedValue;


                            if (ddlRegion.SelectedValue != "")
                            {
                                emp.Region_ID = Int64.Parse(ddlRegion.SelectedValue);
                                emp.Region_Name = ddlRegion.SelectedItem.Text;
                            }
                            if (ddlWBS.SelectedValue != "")
                            {
                                emp.WBS_ID = long.Parse(ddlWBS.SelectedValue);
                                emp.WBS_Name = ddlWBS.SelectedItem.Text;
                            }
                            if (ddlWB.SelectedValue != "")
                            {
                                emp.WB_ID = ddlWB.SelectedValue;
                                emp.WB_Name = ddlWB.SelectedItem.Text;
                            }

                            emp.UpdateEmpContact(emp);

                            Alert(this.Page, "Employee information successfully updated");
                        }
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

        /// <summary>
        /// Each page change fetches the user list again and rebinds it, because the grid's data
        /// source is not kept between requests.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            UserDetails emp = new UserDetails();
            gvDept.DataSource = emp.ListofUsers_New_WB();
            gvDept.DataBind(); 
        }
        /// <summary>
        /// Only one row can be selected at a time because every row's radio button is cleared
        /// before the sender is checked again. The selected user's details then fill the form for
        /// Update and Delete.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long Emp_Details_ID = 0;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rb = (RadioButton)row.FindControl("rbDept");
                    rb.Checked = false;
                }
                RadioButton myrb = (RadioButton)sender;
                // A radio button inside a template field has its GridViewRow as its naming
                // container, so the row and its ID cell are reached through the sender.
                GridViewRow grow = (GridViewRow)myrb.NamingContainer;

                RadioButton grb = (RadioButton)grow.FindControl("rbDept");
                grb.Checked = true;
                Emp_Details_ID = long.Parse(grow.Cells[1].Text);

                UserDetails emp = new UserDetails();
                UserDetails empDetails = emp.GetEmpDetails(Emp_Details_ID);
                if (empDetails != null)
                {
                    // The fields that identify the account are locked, so the update path cannot
                    // change them.
                    txtEmpno.ReadOnly = true;
                    txtDesignation.ReadOnly = true;
                    txtEmailID.ReadOnly = true;
                    

                    txtEmpno.Text = empDetails.Emp_No;
                    txtFullName.Text = empDetails.Full_Name;
                    // Setting SelectedValue to a value that is not in the list throws
                    // ArgumentOutOfRangeException. The list holds only Weighbridge and Police, so
                    // any other designation lands in the empty catch, leaving the fields below
                    // unfilled.
                    ddlDesignation.SelectedValue = empDetails.Designation;
                    txtDesignation.Text = empDetails.Designation;
                    ddlDepartment.SelectedValue = Convert.ToString(empDetails.DeptID);
                    txtEmailID.Text = empDetails.Email_ID;
                    txtWorkstation.Text = empDetails.WorkStation;
                    txtWork.Text = empDetails.Mobile_Number;

                    // Designation is shown as read-only text. Its validator and the password rows
                    // are hidden because editing does not change them.
                    txtDesignation.Visible = true;
                    ddlDesignation.Visible = false;
                    rfv5.Visible = false;
                    trpass.Visible = false;
                    trhpass.Visible = false;

                    // The cascade is restored top-down. Each parent's value is set first, and only
                    // then is its child list reloaded, because the child's value can only be
                    // selected after its items exist. Each level is restored only if the stored
                    // name is non-empty.
                    if(ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
                    {
                        if (!string.IsNullOrEmpty(empDetails.Region_Name))
                        {
                            ddlRegion.SelectedValue = empDetails.Region_ID.ToString();
                            dynamicWStations();
                            if (!string.IsNullOrEmpty(empDetails.WBS_Name))
                            {
                                ddlWBS.SelectedValue = empDetails.WBS_ID.ToString();
                                dynamicWeighbridges();
                                if (!string.IsNullOrEmpty(empDetails.WB_Name))
                                {
                                    ddlWB.SelectedValue = empDetails.WB_ID;
                                }
                            }
                        }
                        // Both branches hide the workstation rows. Only the department validator
                        // differs between them.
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
                    // An empty stored status shows as "Active", so the status list always has a
                    // selection. rblStatus must contain an item with that value.
                    if (string.IsNullOrEmpty(empDetails.Emp_Active))
                    {
                        rblStatus.SelectedValue = "Active";
                    }
                    else
                    {
                        rblStatus.SelectedValue = empDetails.Emp_Active;
                    }

                }


            }
            catch
            {

            }
        }

        /// <summary>
        /// The selected row is found the same way as in btnUpdate_Click. There is no validation
        /// check or try/catch here, so a parse failure or an exception from DeleteUser leaves the
        /// handler.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long Emp_Details_ID = 0;
            Boolean flag = true;


            foreach (GridViewRow row in gvDept.Rows)
            {

                RadioButton rb = (RadioButton)row.FindControl("rbDept");
                if (rb.Checked)
                {
                    Emp_Details_ID = long.Parse(row.Cells[1].Text);
                    flag = false;
                }
            }

            if (!flag)
            {
                UserDetails emp = new UserDetails();
                emp.DeleteUser(Emp_Details_ID);
            }
            else
            {
                Alert1(this.Page, "Please select the user");
            }

        }
        /// <summary>
        /// Redirecting to the page itself issues a fresh GET, so Page_Load clears the form and
        /// unlocks the identity fields.
        /// </summary>
        protected void btnCancel_Click ( object sender, EventArgs e )
        {
            Response.Redirect ( "SetupWP.aspx" );
        }
        /// <summary>
        /// The message is put inside single quotes in the script, so callers pass fixed texts
        /// without apostrophes. Alert and Alert1 register under the same type and key, and only the
        /// first registration in a request is emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupWP.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the popup without reloading, so the posted form values stay for correction.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Reloads the weighbridge list for the chosen station. An empty station selection is sent
        /// to GetWNames_Select as 0, and a null result leaves only the placeholder.
        /// </summary>
        public void dynamicWeighbridges()
        {
            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            WBS_Details WB = new WBS_Details();
            long WBSID = 0;
            if (ddlWBS.SelectedValue == "")
            {
                WBSID = 0;
            }
            else
            {
                WBSID = long.Parse(ddlWBS.SelectedValue);
            }
            List<WBS_Details> Stat = WB.GetWNames_Select(WBSID);
            if (Stat != null)
            {
                foreach (WBS_Details WbItem in Stat)
                {
                    ddlWB.Items.Add(new ListItem(WbItem.Wb_Name, WbItem.WbID));
                }
            }
        }
        /// <summary>
        /// Clears all three cascade levels, so no station or weighbridge stays selected from before
        /// the region list is rebuilt.
        /// </summary>
        public void dynamicRegions()
        {
            ddlRegion.Items.Clear();
            ddlRegion.Items.Add(new ListItem("Select Region", ""));

            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new ListItem("Select Weighbridge Station", ""));

            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            Region region = new Region();
            List<Region> Stat = region.GetRegions();
            if (Stat != null)
            {
                foreach (Region stItem in Stat)
                {
                    ddlRegion.Items.Add(new ListItem(stItem.Region_Name, Convert.ToString(stItem.RegionID)));
                }
            }
        }
        /// <summary>
        /// The weighbridge list is cleared too, so a weighbridge from the previous region cannot
        /// stay selected under a new station list. An empty region is sent as 0.
        /// </summary>
        public void dynamicWStations()
        {
            ddlWBS.Items.Clear();
            ddlWBS.Items.Add(new ListItem("Select Weighbridge Station", ""));

            ddlWB.Items.Clear();
            ddlWB.Items.Add(new ListItem("Select Weighbridge", ""));
            WBS Stations = new WBS();
            long Region = 0;
            if (ddlRegion.SelectedValue == "")
            {
                Region = 0;
            }
            else
            {
                Region = long.Parse(ddlRegion.SelectedValue);
            }
            List<WBS> Stat = Stations.GetWStations_Select(Region);
            if (Stat != null)
            {
                foreach (WBS stItem in Stat)
                {
                    ddlWBS.Items.Add(new ListItem(stItem.Wbs_Name, Convert.ToString(stItem.WbsID)));
                }
            }
        }

        /// <summary>
        /// A region change rebuilds both lower levels through dynamicWStations.
        /// </summary>
        protected void ddlRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicWStations();
        }

        /// <summary>
        /// A station change rebuilds only the weighbridge level.
        /// </summary>
        protected void ddlWBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamicWeighbridges();

        }
        /// <summary>
        /// The placeholder value is "0" rather than "", so the int.Parse calls in Submit and Update
        /// accept it.
        /// </summary>
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            Department Dept = new Department();
            List<Department> Dep = Dept.GetDepartments();
            if (Dep != null)
            {
                foreach (Department depItem in Dep)
                {
                    ddlDepartment.Items.Add(new ListItem(depItem.Department_Name, Convert.ToString(depItem.DeptID)));
                }
            }

        }
        /// <summary>
        /// Only entries whose code is Weighbridge or Police are added. With the "0" placeholder,
        /// these are the only values ddlDesignation can post.
        /// </summary>
        public void dynamicDesignations()
        {
            ddlDesignation.Items.Clear();
            ddlDesignation.Items.Add(new ListItem("Select Designation", "0"));
            Designation Bank = new Designation();
            List<Designation> Banklst = Bank.GetDesignations();
            if (Banklst != null)
            {
                foreach (Designation bankItem in Banklst)
                {
                        if(bankItem.Desig == "Weighbridge" || bankItem.Desig == "Police" )
                        {
                            ddlDesignation.Items.Add(new ListItem(bankItem.Desig_Name, bankItem.Desig));
                        }
                        
                }
            }
        }

        /// <summary>
        /// Both branches hide the workstation rows. For Weighbridge and Police, the department
        /// validator is hidden too, so a department is not required.
        /// </summary>
        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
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
        /// <summary>
        /// Hides Page.Master with a version cast to Default1_custom, so Page_Load can set lbl_User.
        /// The cast throws InvalidCastException if the page uses a different master.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
        
    }
}
