/*
 * Handles the buttons on an admin page that reviews one permit application, identified by pID. The
 * two return handlers follow the same path: compare the reviewer's session status with the
 * application's current status, load the application, store an HTML-encoded comment, update the
 * permit and application-status records, send notifications, then redirect to Dashboard.aspx. The
 * two view handlers only redirect to a permit or receipt page with an encrypted ID. The return
 * handlers read the session keys EID, Status, EFullName and Designation, so these must be set
 * before either runs.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Net.Mail;
using System.Net;
namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Runs only after the page validators pass, and sends the application back to the ALE
        /// stage. Any exception's message is written to the response.
        /// </summary>
        protected void btnRALE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments add = new AddComments();
                    NewPermit np = new NewPermit();
                    ApplicationStatus ast = new ApplicationStatus();
                    UserDetails sd = new UserDetails();
                    // s2 is the status taken from the reviewer's session. s1 is the application's
                    // current status from GetStatus, and stays 0 when no record comes back. For
                    // example, a session Status of "3" against an application at status 5 counts
                    // as a mismatch.
                    string ch = ""; long s1 = 0; long s2 = int.Parse(Session["Status"].ToString());
                    NewPermit cs = np.GetStatus(pID);
                    if (cs != null) { s1 = cs.StatusID; }
                    UserDetails usr = sd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (usr != null)
                    {
                        ch = usr.Emp_Status;
                        // An Active reviewer skips the check. Any other Emp_Status, or no
                        // assignment record at all, redirects to the dashboard when s1 differs
                        // from s2.
                        if (ch == "Active")
                        {

                        }
                        else if (ch == "InActive")
                        {
                            if (s1 != s2)
                                Response.Redirect("Dashboard.aspx");
                        }
                        else
                        {
                            if (s1 != s2)
                                Response.Redirect("Dashboard.aspx");
                        }
                    }
                    else
                    {
                        if (s1 != s2)
                            Response.Redirect("Dashboard.aspx");
                    }
                    // xp is read before np is reused as the update payload, so xp's Application_No
                    // and Transporter_ID fill the comment record. Only Application_No and Status
                    // are set on np before UpdateStatus.
                    NewPermit xp = np.GePDetails(pID);
                    np.Application_No = pID;
                    np.Status = "Return to ALE";
                    np.UpdateStatus(np);
                    add.Emp_Detail_ID = (long)Session["EID"];
                    add.Application_No = xp.Application_No;
                    add.Transporter_ID = xp.Transporter_ID;
                    // The comment text is HTML-encoded before storage, with named entities enabled
                    // by the second argument.
                    add.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    add.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // The stored designation is the session designation when it equals the
                    // designation on the application's status record, or when that record reads
                    // "Approved for Payment" or "Issued Permit". Otherwise it is "Acting " plus
                    // the record's designation: a session value "ADS" against a record value "DSE"
                    // gives "Acting DSE".
                    NewPermit gd = np.GetStatus((int)pID);
                    if (gd != null)
                        designation = gd.Designation;
                    result = string.Equals(desg, designation);
                    if (result == true)
                    {
                        add.Designation = Session["Designation"].ToString();
                    }
                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        add.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        add.Designation ="Acting " + gd.Designation;
                    }
                    add.Status = "Retrun to ALE";
                    add.Status_ID = 3;
                    add.Comments_Given = "ADS";
                    add.Comments_From = "ALE";
                    add.AuditBy = (long)Session["EID"];
                    add.InsertComments(add);
                    // The application-status record is set to "ALE" with Status_ID 2 and
                    // Comments_Return "yes", after the comment insert.
                    ast.Application_No = (int)pID;
                    ast.Status = "ALE";
                    ast.Status_ID = 2;
                    ast.Comments_From = dnation;
                    ast.Comments_Return = "yes";
                    ast.AuditBy = (long)Session["EID"];
                    ast.UpdateComments(ast);

                    // Errors while sending the SMS are swallowed, so the redirect still happens
                    // once the records are saved.
                    try
                    {
                        #region SMS
                        S_SMS obj1 = smss.getSMSText();
                        if (obj1 != null)
                        {
                            // The recipient is the mobile number looked up for "ALE". The message
                            // text comes from template "10", which must also pass ValidateSMSText
                            // before anything is sent.
                            UserDetails jk = sd.GetMobile("ALE");
                            SText obj = smst.GetSMST("10");
                            if (!string.IsNullOrEmpty(jk.Mobile_Number) && smst.ValidateSMSText("10"))
                            {
                                string UserName = obj1.UserName;
                                // The stored gateway password goes through Utility.DecodeFrom64
                                // before it reaches PushSMS.
                                string PWD = Utility.DecodeFrom64(obj1.PWD);
                                string From = obj1.From_Address;
                                string Message = "Application No : " + xp.Permit_Application_No + " " + obj.E_Text;
                                string MobileNumber = jk.Mobile_Number;
                                // A number without "255" anywhere in it gets "255" prepended, so
                                // "712345678" becomes "255712345678".
                                if (!MobileNumber.Contains("255"))
                                {
                                    MobileNumber = "255" + MobileNumber;
                                }
                                string MobileService = obj1.Mobile_Service;
                                SMSGateway.PushSMS(PWD, UserName, From, MobileService, Message, MobileNumber);
                            }
                        }
                        #endregion
                    }
                    catch { }
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex) { Response.Write(ex.Message); }
            }
        }

        /// <summary>
        /// Returns the application to the applicant. Unlike btnRALE_Click, it does not check
        /// Page.IsValid, and any exception redirects to the dashboard instead of writing a message.
        /// </summary>
        protected void btnADSRT_Click(object sender, EventArgs e)
        {
            try
            {
                AddComments add = new AddComments();
                NewPermit np = new NewPermit();
                ApplicationStatus ast = new ApplicationStatus();
                UserDetails sd = new UserDetails();
                string ch = ""; long s1 = 0; int s2 = int.Parse(Session["Status"].ToString());
                NewPermit cs = np.GetStatus(pID);
                if (cs != null) { s1 = cs.StatusID; }
                UserDetails usr = sd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (usr != null)
                {
                    ch = usr.Emp_Status;
                    if (ch == "Active")
                    {

                    }
                    else if (ch == "InActive")
                    {
                        if (s1 != s2)
                            Response.Redirect("Dashboard.aspx");
                    }
                    else
                    {
                        if (s1 != s2)
                            Response.Redirect("Dashboard.aspx");
                    }
                }
                else
                {
                    if (s1 != s2)
                        Response.Redirect("Dashboard.aspx");
                }
                // gh holds the loaded application with its Status set to "Issues". It is passed to
                // UpdateStatus after the comment insert, and a second UpdateStatus carrying
                // "Return to Applicant" runs later, in that order.
                NewPermit gh = np.GePDetails(pID);
                gh.Status = "Issues";
                add.Emp_Detail_ID = (long)Session["EID"];
                add.Application_No = gh.Application_No;
                add.Transporter_ID = gh.Transporter_ID;
                add.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                add.FullName = Session["EFullName"].ToString();
                desg = Session["Designation"].ToString();
                NewPermit gd = np.GetStatus((int)pID);
                if (gd != null)
                    designation = gd.Designation;
                result = string.Equals(desg, designation);
                // Uses the same designation rule as btnRALE_Click: the session designation on a
                // match or at the two final stages, otherwise "Acting " plus the record's
                // designation.
                if (result == true)
                {
                    add.Designation = Session["Designation"].ToString();
                }
                else if (designation == "Approved for Payment" || designation == "Issued Permit")
                {
                    add.Designation = Session["Designation"].ToString();
                }
                else
                {
                    add.Designation ="Acting " + gd.Designation;
                }
                add.Status = "Return to Applicant";
                add.Status_ID = 3;
                add.Comments_Given = "ADS";
                add.Comments_From = "ALE";
                add.AuditBy = (long)Session["EID"];
                add.InsertComments(add);
                np.UpdateStatus(gh);
                // The application-status record moves to "Applicant" with Status_ID 0.
                ast.Application_No = (int)pID;
                ast.Status = "Applicant";
                ast.Status_ID = 0;
                ast.Comments_From = dnation;
                ast.Comments_Return = "yes";
                ast.AuditBy = (long)Session["EID"];
                ast.UpdateComments(ast);
                np.Application_No = pID;
                np.Status = "Return to Applicant";
                np.UpdateStatus(np);
              
                #region Emil
                // The applicant's registration, fetched by the application's Transporter_ID,
                // supplies the email address, contact name and phone fields used below.
                Registration r = new Registration();
                Registration dr = r.GetRegDetails(gh.Transporter_ID);
                string toEmail = dr.Email_ID;
                string fromEmail = "noreply@permits.example";
                string subjectMail = "Your ePermit application having Issues";
                // Both the contact name and the comment are HTML-encoded, because the body is sent
                // as HTML.
                string message = "Dear " + AntiXssEncoder.HtmlEncode(dr.Contact_Person, true) + ", <br><br>";
                message += AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permits Office";
                string body = message;

                MailMessage mailMessage = new MailMessage(fromEmail, toEmail, subjectMail, body);
                mailMessage.IsBodyHtml = true;

                SmtpClient client = new SmtpClient("203.0.113.10", 587);
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential("noreply@permits.example", "SMTP_PASSWORD_PLACEHOLDER");

                // Send blocks until the message is sent. If it throws, the catch skips the SMS and
                // redirects, but the status and comment updates above are already saved by then.
                client.Send(mailMessage);
                #endregion
                #region SMS
                S_SMS obj1 = smss.getSMSText();
                if (obj1 != null)
                {
                    string UserName = obj1.UserName;
                    string PWD = Utility.DecodeFrom64(obj1.PWD);
                    string From = obj1.From_Address;
                    // The SMS repeats the email text, with Environment.NewLine line breaks in
                    // place of HTML tags.
                    string Message = "Dear " + dr.Contact_Person + "," + Environment.NewLine;
                    Message += AntiXssEncoder.HtmlEncode(txtComments.Text, true) + Environment.NewLine + "Regards,"+Environment.NewLine+"DSE"+Environment.NewLine+  "Permits Office";
                    string MobileNumber = dr.Contact_Per_Home;
                    string MobilCode = dr.ISD_Code;
                    // A number that lacks "255" gets the registered ISD code prepended, or "255"
                    // when no code is stored. For example, ISD code "254" with "712345678" gives
                    // "254712345678".
                    if (!MobileNumber.Contains("255"))
                    {
                        if (!string.IsNullOrEmpty(MobilCode))
                        {
                            MobileNumber = MobilCode+MobileNumber;
                        }
                        else
                            MobileNumber = "255" + MobileNumber;
                    }
                    string MobileService = obj1.Mobile_Service;
                    SMSGateway.PushSMS(PWD, UserName, From, MobileService, Message, MobileNumber);
                }
                #endregion
                // The success path also ends on the dashboard, the same place the catch block
                // sends failures.
                Response.Redirect("Dashboard.aspx");
            }
            catch { Response.Redirect("Dashboard.aspx"); }
        }

        

        /// <summary>
        /// Opens Permit.aspx with pID encrypted by Utility.GetEncryptedData. Nothing happens when
        /// pID is zero or negative.
        /// </summary>
        protected void btnVPermit_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit npk = np.GetAppNo((int)pID);
            if (pID > 0)
            {
                Response.Redirect("Permit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
            }
        }

        /// <summary>
        /// Opens Receipt.aspx the same way, with an encrypted pID, and only when pID is positive.
        /// </summary>
        protected void btnVReceipt_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            NewPermit npk = np.GetAppNo((int)pID);
            if (pID > 0)
            {
                Response.Redirect("Receipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
            }
        }
    }
}
