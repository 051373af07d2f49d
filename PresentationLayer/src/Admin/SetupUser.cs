/*
 * Maintains user accounts for a signed-in admin: add, edit, delete and browse. Page_Load only
 * requires an admin id in the session. On the first GET it fills the department and designation
 * lists and binds the user grid. Choosing a row's radio button copies that user into the form. The
 * update and delete handlers then locate the checked row again and read the id from its second
 * cell. Adding a user checks that e-mail, mobile and designation are free, saves the record with
 * an encrypted password and e-mails the login details.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;

namespace PresentationLayer.Admin
{
    public class SetupUser : System.Web.UI.Page
    {
        protected TextBox txtEmpno;
        protected RequiredFieldValidator rfvEmpno;
        protected RegularExpressionValidator revnum;
        protected TextBox txtFullName;
        protected RequiredFieldValidator rfv4;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DropDownList ddlDesignation;
        protected RequiredFieldValidator rfv5;
        protected TextBox txtDesignation;
        protected TextBox txtWork;
        protected RequiredFieldValidator rfvWork;
        protected RegularExpressionValidator revWork;
        protected DropDownList ddlDepartment;
        protected RequiredFieldValidator rfvDepartment;
        protected TextBox txtEmailID;
        protected RequiredFieldValidator rfv11;
        protected RegularExpressionValidator rev1;
        /// <summary>
        /// Password rows, hidden once an existing user is loaded because updates never change the
        /// password.
        /// </summary>
        protected HtmlTableRow trhpass;
        protected HtmlTableRow trpass;
        protected TextBox txtPwd;
        protected RequiredFieldValidator rfv12;
        protected RegularExpressionValidator rev2;
        protected TextBox txtConfirm;
        protected RequiredFieldValidator rfv13;
        protected RegularExpressionValidator rev3;
        protected CompareValidator CompareValidator1;
        protected RadioButtonList rblStatus;
        protected RequiredFieldValidator rfvWBS;
        protected Button btnSubmit;
        protected Button btnUpdate;
        protected Button btnDelete;
        protected Button btnCancel;
        /// <summary>
        /// User grid. Each row has a radio button with id rbDept, and cell 1 carries the user id
        /// that the handlers parse as a long.
        /// </summary>
        protected GridView gvDept;

        private BusinessLayer.BusinessEntities.Admin.Roles role = new BusinessLayer.BusinessEntities.Admin.Roles();
        /// <summary>
        /// No screen rights are read here, so every action button keeps the visibility it was
        /// declared with.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect(string) ends the response, so nothing below runs when the admin id
            // is absent.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");

            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {

                    Response.Redirect("~/Default.aspx");
                }
                // The lists and grid are built only on the first GET; view state keeps them across
                // postbacks.
                dynamicDepartments();
                dynamicDesignations();
                UserDetails objud = new UserDetails();
                gvDept.DataSource = objud.ListofUsers_New_U();
                gvDept.DataBind();

            }

        }
        /// <summary>
        /// Adds a user after three checks in order: e-mail, then mobile, then designation. A failed
        /// check shows a message through Alert1 and keeps the form. Success stores the record,
        /// mails the details and reloads the page.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                try
                {

                    UserDetails objud = new UserDetails();
                    S_SMTP objSupplier = new S_SMTP();

                    bool status = objud.IsAuthenticated_User(txtEmailID.Text.Trim());
                    // num is how many users already hold the chosen designation. In the third
                    // check, Weighbridge and Police have no limit. ALC fails once num reaches 2,
                    // so it allows two holders. Any other designation fails as soon as num is 1.
                    int num = objud.IsAuthenticatedDesig(ddlDesignation.SelectedValue);
                    if (status)
                    {
                        this.Alert1(this.Page, "Email already exists, Please enter new one");
                    }
                    else if (objud.ValidateMobile(txtWork.Text.Trim()))
                    {
                        this.Alert1(this.Page, "Mobile already exists, Please enter new one");
                    }
                    else if (((num > 0) && (ddlDesignation.SelectedValue != ("ALC")) && (ddlDesignation.SelectedValue != ("Weighbridge")) && (ddlDesignation.SelectedValue != ("Police"))) || ((num > 1) && (ddlDesignation.SelectedValue == ("ALC"))))
                    {
                        this.Alert1(this.Page, "Designation already exists, Please enter new one");
                    }
                    else
                    {

                        // Status code for the chosen designation. When the lookup returns null,
                        // Status_Code is not assigned.
                        UserDetails objUserDetails = objud.ViewStatus(ddlDesignation.SelectedValue);

                        objud.Emp_No = txtEmpno.Text;
                        objud.Full_Name = txtFullName.Text;
                        objud.Designation = ddlDesignation.SelectedValue;
                        objud.Department = ddlDepartment.SelectedItem.Text;
                        // The department placeholder value "0" parses to 0. A non-numeric value
                        // throws into the catch.
                        objud.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        objud.Email_ID = txtEmailID.Text;
                        // The record carries only the encrypted password.
                        objud.Pwd = BusinessLayer.Common.Utility.GetEncryptedData(txtPwd.Text);
                        objud.Mobile_Number = txtWork.Text.Trim();
                        if (objUserDetails != null)
                        {
                            objud.Status_Code = objUserDetails.Status_Code;
                        }
                        string to_address = txtEmailID.Text.Trim();
                        string fromaddress = "";
                        // These defaults are replaced only when SMTP settings exist. Otherwise the
                        // default client sends the default message.
                        System.Net.Mail.SmtpClient SendSupport = new System.Net.Mail.SmtpClient();
                        int port = 0;
                        System.Net.Mail.MailMessage testSupp = new System.Net.Mail.MailMessage();
                        string subject = "EPermit Login Details";
                        string message = "Hello " + txtFullName.Text.Trim() + ",";

                        // The body is HTML and includes the e-mail and the password as entered on
                        // the form.
                        message += "<br /><br />Your Email : " + txtEmailID.Text.Trim() + " and Password : " + txtPwd.Text;

                        message += "<br /><br />Thanks,<br />Support Team<br />Permit Office";


                        // The server, port, sender, SSL flag and account are read from stored
                        // settings. The port must be numeric, and the password is passed through
                        // DecodeFrom64.
                        S_SMTP objsmtp = objSupplier.getSMTPText();
                        if (objsmtp != null)
                        {
                            port = int.Parse(objsmtp.SMTP_Port);
                            fromaddress = objsmtp.From_Address;
                            testSupp = new System.Net.Mail.MailMessage(fromaddress, to_address, subject, message);
                            SendSupport = new System.Net.Mail.SmtpClient(objsmtp.SMTP_Address, port);

                            SendSupport.UseDefaultCredentials = false;
                            SendSupport.EnableSsl = Convert.ToBoolean(objsmtp.SSL_Enable);
                            SendSupport.Credentials = new System.Net.NetworkCredential(objsmtp.SMTP_UName, BusinessLayer.Common.Utility.DecodeFrom64(objsmtp.SMTP_Password));
                        }
                        testSupp.IsBodyHtml = true;
                        // Storing happens before sending. A failure in Send leaves the new user
                        // saved, writes the exception text and skips the success alert.
                        objud.AddUser(objud);
                        SendSupport.Send(testSupp);
                        Alert(this.Page, "New user successfully added");
                    }

                }
                catch (Exception ex)
                {
                    // Errors are written to the response as plain text.
                    Response.Write(ex.Message);
                }


            }
        }


        /// <summary>
        /// Saves edits for the user whose radio is checked. Only name, department, mobile, status
        /// and designation are written; employee number, e-mail and password stay as they are.
        /// </summary>
        protected void btnUpdate_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    long CheckedID = 0;
                    bool check = true;
                    // Every row is scanned, so the last checked row sets CheckedID. check stays
                    // true when nothing is checked.
                    foreach (GridViewRow row in gvDept.Rows)
                    {
                        RadioButton rb_PLZName;
                        rb_PLZName = (RadioButton)row.FindControl("rbDept");
                        if (rb_PLZName.Checked)
                        {
                            CheckedID = long.Parse(row.Cells[1].Text);
                            check = false;
                        }
                    }
                    if (!check)
                    {
                        UserDetails objud = new UserDetails();
                        string MobNo = "";
                        bool num = true;
                        // When no record comes back, MobNo remains empty and a typed mobile is
                        // checked for uniqueness.
                        UserDetails objtests = objud.GetEmpDetails(CheckedID);
                        if (objtests != null)
                        {
                            MobNo = objtests.Mobile_Number;
                        }
                        // Keeping the same mobile bypasses ValidateMobile, so a user is not
                        // rejected for their own number.
                        if (MobNo == txtWork.Text.Trim())
                        {
                            num = false;
                        }
                        // Fetched once and shared by both branches below.
                        UserDetails objUserDetails = objud.ViewStatus(ddlDesignation.SelectedValue);
                        if (num == true)
                        {
                            if (objud.ValidateMobile(txtWork.Text.Trim()))
                            {
                                this.Alert1(this.Page, "Mobile already exists, Please enter new one");
                            }
                            else
                            {


                                objud.Emp_Details_ID = CheckedID;
                                objud.Full_Name = txtFullName.Text;
                                objud.Department = ddlDepartment.SelectedItem.Text;
                                objud.DeptID = int.Parse(ddlDepartment.SelectedValue);
                                objud.Mobile_Number = txtWork.Text.Trim();
                                objud.Emp_Active = rblStatus.SelectedValue;

                                objud.Designation = ddlDesignation.SelectedValue;
                                if (objUserDetails != null)
                                {
                                    objud.Status_Code = objUserDetails.Status_Code;
                                }
                                objud.UpdateEmpContact1(objud);
                                Alert(this.Page, "Employee information successfully updated");
                            }
                        }
                        else
                        {
                            // Mirrors the branch above without the mobile uniqueness check.
                            objud.Emp_Details_ID = CheckedID;
                            objud.Full_Name = txtFullName.Text;
                            objud.Department = ddlDepartment.SelectedItem.Text;
                            objud.DeptID = int.Parse(ddlDepartment.SelectedValue);
                            objud.Mobile_Number = txtWork.Text.Trim();
                            objud.Emp_Active = rblStatus.SelectedValue;

                            objud.Designation = ddlDesignation.SelectedValue;
                            if (objUserDetails != null)
                            {
                                objud.Status_Code = objUserDetails.Status_Code;
                            }
                            objud.UpdateEmpContact1(objud);
                            Alert(this.Page, "Employee information successfully updated");
                        }
                    }
                    else
                    {
                        this.Alert1(this.Page, "Please select the user");
                    }



                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }


            }
        }

        /// <summary>
        /// Each page change rebinds the complete user list. The new rows start with no radio
        /// checked.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvDept.PageIndex = e.NewPageIndex;
            UserDetails objud = new UserDetails();
            gvDept.DataSource = objud.ListofUsers_New_U();
            gvDept.DataBind();
        }
        /// <summary>
        /// Fills the form from the clicked row. All radios are unchecked first and only the
        /// sender's row is checked again, which keeps a single selection across rows in separate
        /// naming containers.
        /// </summary>
        protected void rbDept_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                long CheckedID = 0;
                foreach (GridViewRow row in gvDept.Rows)
                {
                    RadioButton rb_DName;
                    rb_DName = (RadioButton)row.FindControl("rbDept");
                    rb_DName.Checked = false;
                }

                RadioButton rb;
                rb = (RadioButton)sender;
                GridViewRow grow;
                grow = (GridViewRow)rb.NamingContainer;
                RadioButton rb_PLZName;
                rb_PLZName = (RadioButton)grow.FindControl("rbDept");
                rb_PLZName.Checked = true;
                // Parses the id from cell 1. A bad value throws, and the empty outer catch leaves
                // the form untouched.
                CheckedID = long.Parse(grow.Cells[1].Text);

                UserDetails objud = new UserDetails();
                UserDetails objtest = objud.GetEmpDetails(CheckedID);
                if (objtest != null)
                {
                    // Locked because the update handler does not save employee number or e-mail.
                    txtEmpno.ReadOnly = true;
                    txtEmailID.ReadOnly = true;
                    txtEmpno.Text = objtest.Emp_No;
                    txtFullName.Text = objtest.Full_Name;

                    try
                    {
                        // Adds the stored designation as an item only when it is missing, for
                        // example the filtered-out Weighbridge and Police codes, so selecting it
                        // does not fail. The empty catch absorbs anything else thrown here.
                        if (ddlDesignation.Items.FindByValue(objtest.Designation) == null)
                        {
                            ddlDesignation.Items.Add(new ListItem(objtest.Designation, objtest.Designation));
                        }
                        ddlDesignation.SelectedValue = objtest.Designation;
                    }
                    catch { }
                    txtDesignation.Text = objtest.Designation;
                    // An unknown department id makes this setter throw, and the outer catch then
                    // skips the remaining fields.
                    ddlDepartment.SelectedValue = Convert.ToString(objtest.DeptID);
                    txtEmailID.Text = objtest.Email_ID;
                    txtWork.Text = objtest.Mobile_Number;

                    ddlDesignation.Visible = true;

                    rfv5.Visible = false;
                    trpass.Visible = false;
                    trhpass.Visible = false;
                    // A null or empty stored status falls back to "Active".
                    if (String.IsNullOrEmpty(objtest.Emp_Active))
                    {
                        rblStatus.SelectedValue = "Active";
                    }
                    else
                    {
                        rblStatus.SelectedValue = objtest.Emp_Active;
                    }
                }
            }
            catch
            {

            }



        }
        /// <summary>
        /// Deletes by the id of the last checked row. With no row checked, only a message is shown.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            long CheckedID = 0;
            bool check = true;
            foreach (GridViewRow row in gvDept.Rows)
            {
                RadioButton rb_PLZName;
                rb_PLZName = (RadioButton)row.FindControl("rbDept");
                if (rb_PLZName.Checked)
                {
                    CheckedID = long.Parse(row.Cells[1].Text);
                    check = false;
                }
            }
            if (!check)
            {
                UserDetails objud = new UserDetails();
                objud.DeleteUser(CheckedID);
            }
            else
            {
                this.Alert1(this.Page, "Please select the user");
            }

        }
        /// <summary>
        /// Reloading the page gives a fresh first load, which resets the lists, the grid and any
        /// fields locked or hidden during editing.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SetupUser.aspx");
        }
        #region "ALERT"
        /// <summary>
        /// Shows the message, then reloads this page. Alert and Alert1 share one registration key,
        /// so only the first script registered in a request is sent.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='SetupUser.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Shows the message without reloading, so the entered values stay on the form.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        #endregion "Alert"

        #region "DYNAMIC"
        /// <summary>
        /// Starts with a placeholder valued "0", then adds each department with DeptID as text for
        /// its value. A null result leaves only the placeholder.
        /// </summary>
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            BusinessLayer.BusinessEntities.Admin.Department objlgc = new BusinessLayer.BusinessEntities.Admin.Department();
            List<BusinessLayer.BusinessEntities.Admin.Department> lstlgc = objlgc.GetDepartments();
            if (lstlgc != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Department rm in lstlgc)
                {
                    ddlDepartment.Items.Add(new ListItem(rm.Department_Name, Convert.ToString(rm.DeptID)));
                }
            }
        }

        /// <summary>
        /// Starts with an empty-valued placeholder, then adds each designation with Desig_Name as
        /// text and Desig as value, skipping Weighbridge and Police.
        /// </summary>
        public void dynamicDesignations()
        {
            ddlDesignation.Items.Clear();
            ddlDesignation.Items.Add(new ListItem("Select Designation", ""));
            BusinessLayer.BusinessEntities.Admin.Designation objlgc = new BusinessLayer.BusinessEntities.Admin.Designation();
            List<BusinessLayer.BusinessEntities.Admin.Designation> lstlgc = objlgc.GetDesignations();
            if (lstlgc != null)
            {
                foreach (BusinessLayer.BusinessEntities.Admin.Designation rm in lstlgc)
                {
                    if (rm.Desig != "Weighbridge" && rm.Desig != "Police")
                        ddlDesignation.Items.Add(new ListItem(rm.Desig_Name, rm.Desig));
                }
            }
        }
        #endregion
        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Typed view of the master page as Default1_admin.
        /// </summary>
        public Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
