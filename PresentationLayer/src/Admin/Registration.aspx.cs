/*
 * Admin page that registers a new employee user. Page_Load sends requests without Session["AID"]
 * back to Default.aspx, and on first load it fills the department and designation lists.
 * btnReg_Click runs when the validators pass. It rejects a duplicate email, mobile number or
 * designation, then fills a UserDetails object and emails the login details. After that it saves
 * the user and shows an alert script that navigates to EmpUsers.aspx.
 * ddlDesignation_SelectedIndexChanged shows the workstation rows only for the Weighbridge and
 * Police designations.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Net.Mail;

namespace PresentationLayer.Admin
{
    /// <summary>
    /// The protected fields are the markup controls this code reads and toggles. The trws and trhws
    /// rows hold the workstation input.
    /// </summary>
    public class EmployeeRegistration : System.Web.UI.Page
    {
        protected UpdatePanel upRegister;
        protected TextBox txtEmpno;
        protected RequiredFieldValidator rfvEmpno;
        protected TextBox txtFullName;
        protected RequiredFieldValidator rfv4;
        protected DropDownList ddlDesignation;
        protected RequiredFieldValidator rfv5;
        protected HtmlTableRow trws;
        protected TextBox txtWorkstation;
        protected RequiredFieldValidator rfvWorkstation;
        protected HtmlTableRow trhws;
        protected DropDownList ddlDepartment;
        protected RequiredFieldValidator rfvDepartment;
        protected TextBox txtEmailID;
        protected RequiredFieldValidator rfv11;
        protected RegularExpressionValidator rev1;
        protected TextBox txtPwd;
        protected RequiredFieldValidator rfv12;
        protected RegularExpressionValidator rev2;
        protected TextBox txtConfirm;
        protected RequiredFieldValidator rfv13;
        protected RegularExpressionValidator rev3;
        protected CompareValidator CompareValidator1;
        protected TextBox txtWork;
        protected RequiredFieldValidator rfvWork;
        protected RegularExpressionValidator revWork;
        protected Button btnReg;
        protected Button btnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so the rest of the page does
            // not run for a request without an admin session.
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");

            // The lists are filled only on the first request. On a postback, Clear followed by a
            // refill would wipe the user's selected department and designation.
            if (!this.Page.IsPostBack)
            {
                dynamicDepartments();
                dynamicDesignations();
            }
        }


        protected void btnReg_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the required, regex and compare validators, which have already
            // run by the time a button click event fires.
            if (this.Page.IsValid)
            {
                try
                {
                    var objUsr = new BusinessLayer.BusinessEntities.Employee.UserDetails();

                    var objSMTP = new BusinessLayer.BusinessEntities.Admin.S_SMTP();

                    // result is true when the email is already registered. result1 is a count of
                    // existing users holding the selected designation, and it feeds the uniqueness
                    // rule below.
                    bool result = objUsr.IsAuthenticated(txtEmailID.Text.Trim());
                    int result1 = objUsr.IsAuthenticatedDesig(ddlDesignation.SelectedValue);
                    if (result)
                        Alert1(this.Page, "Email already exists, Please enter new one");
                    else if (objUsr.ValidateMobile(txtWork.Text.Trim()))
                        Alert1(this.Page, "Mobile already exists, Please enter new one");
                    else if ((result1 > 0 && ddlDesignation.SelectedValue != "ALC" && ddlDesignation.SelectedValue != "Weighbridge" && ddlDesignation.SelectedValue != "Police") || (result1 > 1 && ddlDesignation.SelectedValue == "ALC"))
                        Alert1(this.Page, "Designation already exists, Please enter new one");
                    else
                    {
                        // ViewStatus supplies the status code for the designation. When it returns
                        // null, Status_Code keeps its default.
                        var result2 = objUsr.ViewStatus(ddlDesignation.SelectedValue);
                        objUsr.Emp_No = txtEmpno.Text;
                        objUsr.Full_Name = txtFullName.Text;
                        objUsr.Designation = ddlDesignation.SelectedValue;
                        // Only Weighbridge and Police users store a workstation. The rows are set
                        // visible again here so they stay shown after the postback.
                        if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
                        {
                            trws.Visible = true;
                            trhws.Visible = true;
                            objUsr.WorkStation = txtWorkstation.Text;
                        }
                        else
                        {
                            trws.Visible = false;
                            trhws.Visible = false;
                        }

                        // The department name comes from the item text and the ID from its value.
                        // int.Parse throws on a non-numeric value, and the catch below handles it,
                        // so no user is added.
                        objUsr.Department = ddlDepartment.SelectedItem.Text;
                        objUsr.DeptID = int.Parse(ddlDepartment.SelectedValue);
                        objUsr.Email_ID = txtEmailID.Text;
                        // The stored password goes through GetEncryptedData, but the email body
                        // further down carries the password as typed.
                        objUsr.Pwd = BusinessLayer.Common.Utility.GetEncryptedData(txtPwd.Text);
                        objUsr.Mobile_Number = txtWork.Text.Trim();
                        if (result2 != null)
                            objUsr.Status_Code = result2.Status_Code;

                        string toEmail = txtEmailID.Text.Trim();
                        string fromEmail = "";

                        var msg = new System.Net.Mail.SmtpClient();
                        var PortID = 0;

                        var message = new MailMessage();
                        var subject = "EPermit Login Details";
                        var body = "Hello " + txtFullName.Text.Trim() + ",";
                        body = body + "<br /><br />Your Email : " + txtEmailID.Text.Trim() + " and Password : " + txtPwd.Text;
                        body = body + "<br /><br />Thanks,<br />DSE<br />PELLEBEX (Works)";
                        // The mail settings from getSMTPText take priority. A non-numeric
                        // SMTP_Port makes int.Parse throw, which skips both the send and the save.
                        var objSMTP1 = objSMTP.getSMTPText();
                        if (objSMTP1 != null)
                        {
                            PortID = int.Parse(objSMTP1.SMTP_Port);
                            fromEmail = objSMTP1.From_Address;
                            message = new MailMessage(fromEmail, toEmail, subject, body);

                            msg = new System.Net.Mail.SmtpClient(objSMTP1.SMTP_Address, PortID);
                            msg.UseDefaultCredentials = false;
                            // The stored SMTP password is passed through DecodeFrom64 before it is
                            // used as the credential.
                            msg.Credentials = new System.Net.NetworkCredential(objSMTP1.SMTP_UName, BusinessLayer.Common.Utility.DecodeFrom64(objSMTP1.SMTP_Password));
                        }
                        else
                        {
                            // When no SMTP settings are stored, a fixed sender is used with the
                            // SmtpServer app setting on port 587.
                            fromEmail = "mailer@permit-portal.example";
                            message = new MailMessage(fromEmail, toEmail, subject, body);
                            msg = new System.Net.Mail.SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                            msg.UseDefaultCredentials = false;
                            msg.Credentials = new System.Net.NetworkCredential("mailer@permit-portal.example", "<SMTP_PASSWORD>");
                        }

                        // The body is built with <br /> tags, so it must be sent as HTML for the
                        // line breaks to show.
                        message.IsBodyHtml = true;
                        
                        // The mail is sent before AddUser. If sending throws, the catch runs and
                        // the user is never saved.
                        msg.Send(message);

                        objUsr.AddUser(objUsr);
                        Alert(this.Page, "New user successfully added");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the registration steps ends here, and only the exception text
                    // is written into the response.
                    Response.Write(ex.Message);
                }
            }
        }
        #region "Alert Message"
        /*
        ///<summary>
        ///This method is used to display the Alert Message.
        ///</summary>
        */
        public void Alert(Page page, string message)
        {
            // This alert shows the message and then moves the browser to EmpUsers.aspx.
            // Registering it through ScriptManager lets it run after the partial postback of the
            // UpdatePanel.
            string script = "alert('" + message + "');window.location='EmpUsers.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }

        public void Alert1(Page page, string message)
        {
            // This version has no navigation, so the user stays on the form to correct the
            // rejected field.
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "MyApplication", script, true);
        }
        #endregion



        /// <summary>
        /// The placeholder item with value "0" comes first, followed by one item per department
        /// with DeptID as its value. A null result leaves only the placeholder.
        /// </summary>
        public void dynamicDepartments()
        {
            ddlDepartment.Items.Clear();
            ddlDepartment.Items.Add(new ListItem("Select Department", "0"));
            var objDept = new BusinessLayer.BusinessEntities.Admin.Department();
            var objD = objDept.GetDepartments();
            if (objD != null)
            {
                foreach (var objDep in objD)
                {
                    ddlDepartment.Items.Add(new ListItem(objDep.Department_Name, Convert.ToString(objDep.DeptID)));
                }
            }
        }
        public void dynamicDesignations()
        {
            ddlDesignation.Items.Clear();
            // The placeholder has an empty value. Each other item uses its Desig code as the
            // value, and that code is what gets compared with "ALC", "Weighbridge" and "Police".
            ddlDesignation.Items.Add(new ListItem("Select Designation", ""));
            var objDesig = new BusinessLayer.BusinessEntities.Admin.Designation();
            var objD = objDesig.GetDesignations();
            if (objD != null)
            {
                foreach (var objDep in objD)
                {
                    ddlDesignation.Items.Add(new ListItem(objDep.Desig_Name, objDep.Desig));
                }
            }
        }        
        /// <summary>
        /// Exposes the master page typed as Default1_admin, so its members can be used without a
        /// cast.
        /// </summary>
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }

        /// <summary>
        /// For Weighbridge and Police, the department validator is hidden, and a validator that is
        /// not visible is not evaluated. Department becomes optional for those designations while
        /// the workstation rows appear.
        /// </summary>
        protected void ddlDesignation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlDesignation.SelectedValue == "Weighbridge" || ddlDesignation.SelectedValue == "Police")
            {

                trws.Visible = true;
                trhws.Visible = true;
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
