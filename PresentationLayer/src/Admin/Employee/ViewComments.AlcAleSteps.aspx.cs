/*
 * Handlers for an admin page on which an employee adds a comment to a permit application and moves
 * it to the next workflow stage: forward to ALE, ADS or SE, return to the ALC, or return to the
 * applicant. Each handler first compares the application's stored status with the status held in
 * the session. On a match it writes the new permit status, inserts a comment row signed with the
 * employee's designation and updates the application's stage record. Some handlers then replace
 * uploaded survey or ALE files, and each one notifies the next party by SMS, or by email and SMS
 * for the applicant, before redirecting to Dashboard.aspx. All handlers share the page fields pID,
 * f_Path, smss, smst, desg, designation, result and dnation, plus the session keys Status, EID,
 * EFullName and Designation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Security.Cryptography;
using System.Net;
using System.Net.Security;
using System.Net.Mail;
using System.Web.Security.AntiXss;


namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// Forwards the application to the ALE stage. It runs only when the page validators pass.
        /// The handler writes the permit status "Forward to ALE", inserts a comment row, moves the
        /// stage record to "ALE" with Status_ID 2 and texts the ALE using SMS template "2".
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // The button is turned off before any work is done, so a page that gets
                    // rendered again (for example after an error is written out) shows it
                    // disabled.
                    btnFALE.Enabled = false;
                    AddComments a = new AddComments();
                    NewPermit p = new NewPermit();
                    ApplicationStatus ap = new ApplicationStatus();
                    UserDetails U = new UserDetails();
                    string validate = "";
                    long appstatus = 0;
                    // The session value is converted with ToString and int.Parse, so a missing key
                    // throws NullReferenceException and a non-numeric value throws
                    // FormatException. Either exception goes to the outer catch.
                    long s = int.Parse(Session["Status"].ToString());
                    // If GetStatus returns null, appstatus keeps 0. The later comparison then only
                    // matches a session Status of 0.
                    NewPermit n = p.GetStatus(pID);
                    if (n != null)
                    {
                        appstatus = n.StatusID;
                    }
                    UserDetails a1 = U.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (a1 != null)
                    {
                        validate = a1.Emp_Status;
                        switch (validate)
                        {
                            case "Active":
                                
                                break;


                            case "InActive":
                                if (appstatus != s)
                                {
                                    
                                }
                                break;

                            default:
                                
                                break;
                        }
                    }
                    else
                    {
                       
                    }
                    


                    // A mismatch means the application has already left the stage this employee
                    // opened it at. No data is written; the user only sees who verified it. For
                    // example, a stored StatusID of 2 against a session Status of 1 takes this
                    // branch.
                    if (appstatus != s)
                    {
                        string fname = string.Empty;
                        // GetFName1 looks up the name for the session status and application. When
                        // it returns null the alert reads " verified this application" with no
                        // name in front.
                        AddComments c = a.GetFName1(s, pID);
                        if (c != null)
                        {
                            fname = c.FullName;
                        }
                        Alert(this.Page, fname + " verified this application");
                    }
                    else
                    {
                        // The permit details are read before UpdateStatus runs, so np keeps the
                        // values from before the change. The comment and the SMS text use those
                        // values.
                        NewPermit np = p.GePDetails(pID);
                        // The same NewPermit instance p is used as the parameter object for the
                        // update. Application_No has to be set first because UpdateStatus receives
                        // p itself.
                        p.Application_No = Convert.ToInt64(pID);
                        p.Status = "Forward to ALE";
                        p.UpdateStatus(p);


                        // This is an unboxing cast, so it works only if Session["EID"] holds a
                        // boxed long. A boxed int would throw InvalidCastException, even though
                        // the earlier line reads the same key through int.Parse.
                        a.Emp_Detail_ID = (long)Session["EID"];
                        a.Application_No = np.Application_No;
                        a.Transporter_ID = np.Transporter_ID;
                        // The comment text is stored HTML-encoded with named entities, for example
                        // "<b>" becomes "&lt;b&gt;". The email in btnTransporter_Click sends text
                        // encoded the same way.
                        a.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        a.FullName = Session["EFullName"].ToString();

                        // The signing designation is worked out from the session designation
                        // (desg) and the designation on the application's status record. When they
                        // differ, the employee signs as acting for the record's designation.
                        // Example: session "ALE" and record "ALC" give "Acting ALC".
                        desg = Session["Designation"].ToString();
                        NewPermit designa = p.GetStatus((int)pID);
                        if (designa != null)
                        {
                            designation = designa.Designation;
                        }
                        // string.Equals with two strings compares ordinally and is case-sensitive,
                        // so "ale" and "ALE" count as different.
                        result = string.Equals(desg, designation);
                        if (result)
                        {
                            a.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // For these two record designations, the session designation is used
                            // unchanged even when it differs from the record, so no "Acting"
                            // prefix is added.
                            if (designation == "Approved for Payment" || designation == "Issued Permit")
                                a.Designation = Session["Designation"].ToString();
                            else
                                a.Designation = "Acting " + designa.Designation;
                        }
                        // Status_ID 1 together with Comments_Given "ALC" marks this comment as
                        // made at the ALC stage, the stage this button is shown for.
                        a.Status = "Forward to ALE";
                        a.Status_ID = 1;
                        a.Comments_Given = "ALC";
                        a.Comments_From = "Applicant";
                        a.AuditBy = (long)Session["EID"];
                        a.InsertComments(a);
                        // The stage record moves to "ALE" with Status_ID 2. The SMS template key
                        // "2" used below matches this new stage id.
                        ap.Application_No = (int)pID;
                        ap.Status = "ALE";
                        ap.Status_ID = 2;
                        // dnation is a page field that is copied as it stands into the stage
                        // record's Comments_From.
                        ap.Comments_From = dnation;
                        ap.Comments_Forward = "yes";
                        ap.AuditBy = (long)Session["EID"];
                        ap.UpdateComments(ap);

                        // Any exception raised while sending the notification is swallowed here.
                        // The status, comment and stage writes above have already happened and the
                        // redirect still runs.
                        try
                        {
                            // getSMSText returns the gateway settings (user name, encoded
                            // password, sender and service). When it returns null, no SMS is sent.
                            S_SMS salc = this.smss.getSMSText();
                            if (salc != null)
                            {
                                // GetMobile returns one ALE user. If it returns null, reading
                                // Mobile_Number throws inside this try and the SMS is skipped
                                // silently.
                                UserDetails alemobile = U.GetMobile("ALE");
                                SText stext = this.smst.GetSMST("2");
                                // The message goes out only if there is a number and
                                // ValidateSMSText accepts template "2".
                                if (!string.IsNullOrEmpty(alemobile.Mobile_Number))
                                {
                                    if (smst.ValidateSMSText("2"))
                                    {
                                        string username = salc.UserName;
                                        // The stored gateway password is Base64-decoded with
                                        // Utility.DecodeFrom64 before it is passed to PushSMS.
                                        string pwd = Utility.DecodeFrom64(salc.PWD);
                                        string fromaddress = salc.From_Address;
                                        // The text is the application's permit number followed by
                                        // the English template text. Example: "Application No :
                                        // P123 " followed by E_Text.
                                        string message = "Application No : " + np.Permit_Application_No + " " + stext.E_Text;
                                        string mobilenumber = alemobile.Mobile_Number;
                                        // Contains looks for "255" anywhere in the number, not
                                        // only at the start. For example, "712345678" becomes
                                        // "255712345678", while a number that already holds those
                                        // digits is sent unchanged.
                                        if (!mobilenumber.Contains("255"))
                                        {
                                            mobilenumber = "255" + mobilenumber;
                                        }
                                        string mobileservice = salc.Mobile_Service;
                                        SMSGateway.PushSMS(pwd, username, fromaddress, mobileservice, message, mobilenumber);
                                    }

                                }
                            }
                        }
                        catch
                        {

                        }
                        // Response.Redirect ends the current request, so nothing after this line
                        // runs on success.
                        Response.Redirect("Dashboard.aspx");
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure writes the full exception text into the response instead
                    // of redirecting.
                    Response.Write(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Returns the application to the applicant. It writes "Return to Applicant", sets the
        /// stage record back to Status_ID 0, and emails and texts the registered contact person
        /// with the comment. This handler does not check Page.IsValid.
        /// </summary>
        protected void btnTransporter_Click(object sender, EventArgs e)
        {
            try
            {
                AddComments a = new AddComments();
                NewPermit p = new NewPermit();
                ApplicationStatus ap = new ApplicationStatus();
                UserDetails U = new UserDetails();
                string validate = "";
                long appstatus = 0;
                // Same status check as btnSubmit_Click: a stored status that differs from
                // Session["Status"] only shows who verified the application.
                long s = int.Parse(Session["Status"].ToString());
                NewPermit n = p.GetStatus(pID);
                if (n != null)
                {
                    appstatus = n.StatusID;
                }
                UserDetails a1 = U.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (a1 != null)
                {
                    validate = a1.Emp_Status;
                    switch (validate)
                    {
                        case "Active":
                            
                            break;


                        case "InActive":
                            if (appstatus != s)
                            {
                              
                            }
                            break;

                        default:
                           
                            break;
                    }
                }
                else
                {
                 
                }

                // On a mismatch nothing is written; the alert names the employee whose record
                // matches the session status.
                if (appstatus != s)
                {
                    string fname = string.Empty;
                    AddComments c = a.GetFName1(s, pID);
                    if (c != null)
                    {
                        fname = c.FullName;
                    }
                    Alert(this.Page, fname + " verified this application");
                }
                else
                {
                    NewPermit np = p.GePDetails(pID);
                    p.Application_No = Convert.ToInt64(pID);
                    p.Status = "Return to Applicant";
                    p.UpdateStatus(p);
                    // The transporter's registration, found through the Transporter_ID on the
                    // application, supplies the email address, contact person, phone number and
                    // ISD code used for the notifications below.
                    Registration r = new Registration();
                    Registration d = r.GetRegDetails(np.Transporter_ID);


                    a.Emp_Detail_ID = (long)Session["EID"];
                    a.Application_No = np.Application_No;
                    a.Transporter_ID = np.Transporter_ID;
                    a.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    a.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit designa = p.GetStatus((int)pID);
                    if (designa != null)
                    {
                        designation = designa.Designation;
                    }
                    result = string.Equals(desg, designation);
                    if (result)
                    {
                        a.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                            a.Designation = Session["Designation"].ToString();
                        else
                            a.Designation = "Acting " + designa.Designation;
                    }

                    // Comments_Given "ALC" with Status_ID 1 marks this as an ALC-stage comment,
                    // the same as the forward action.
                    a.Status = "Return to Applicant";
                    a.Status_ID = 1;
                    a.Comments_Given = "ALC";
                    a.Comments_From = "Applicant";
                    a.AuditBy = (long)Session["EID"];
                    a.InsertComments(a);
                    // Status "Applicant" with Status_ID 0 puts the application back to the
                    // applicant stage. Comments_Return is set instead of Comments_Forward.
                    ap.Application_No = (int)pID;
                    ap.Status = "Applicant";
                    ap.Status_ID = 0;
                    ap.Comments_From = dnation;
                    ap.Comments_Return = "yes";
                    ap.AuditBy = (long)Session["EID"];
                    ap.UpdateComments(ap);

                    // The email and SMS below are sent outside any inner try. A failure in either
                    // is caught at the outer catch, after the status, comment and stage have
                    // already been saved.
                    string to = d.Email_ID; // Receiver's email address
                    string from = "permits@mailer.example"; // Sender's email address
                    string subject = "Your ePermit application having Issues";   // Mail Subject
                    // The greeting uses the registration's Contact_Person, and the body repeats
                    // the HTML-encoded comment with <br> line breaks.
                    string message = "Dear " + d.Contact_Person + ", <br><br>";
                    message += AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />PELLEBEX (Works)";

                    MailMessage myMessage = new MailMessage(from, to, subject, message);
                    // The body contains <br> tags, so it must be marked as HTML for those tags to
                    // show as line breaks.
                    myMessage.IsBodyHtml = true;
                    // The SMTP host is read from the SmtpServer app setting and port 587 is fixed.
                    // A missing setting passes a null host, and the send then fails.
                    SmtpClient myMailClient = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                    myMailClient.UseDefaultCredentials = false;
                    myMailClient.Credentials = new NetworkCredential("permits@mailer.example", "<SMTP_PASSWORD>"); //Username & Password
                    // Send is synchronous, so the request waits for the SMTP exchange before the
                    // SMS step runs.
                    myMailClient.Send(myMessage);

                    // Here the gateway settings come from smss just as in the other handlers, but
                    // without a swallowing try. If they are null, no SMS is sent and the redirect
                    // still happens.
                    S_SMS mailsms = smss.getSMSText();
                    if (mailsms != null)
                    {
                        string username = mailsms.UserName;
                        string pwd = Utility.DecodeFrom64(mailsms.PWD);
                        string fromaddress = mailsms.From_Address;
                        string smsmessage = "Dear " + d.Contact_Person + "," + Environment.NewLine;
                        // The SMS uses Environment.NewLine where the email uses <br>. The comment
                        // text is still HTML-encoded, so entities such as &amp; appear literally
                        // in the message.
                        smsmessage += AntiXssEncoder.HtmlEncode(txtComments.Text, true) + Environment.NewLine + "Regards," + Environment.NewLine + "DSE" + Environment.NewLine + "PELLEBEX (Works)";
                        // The applicant is texted on Contact_Per_Home. The registration's ISD_Code
                        // takes priority over the fixed "255" prefix.
                        string mobilenumber = d.Contact_Per_Home;
                        string isdcode = d.ISD_Code;
                        // Example: "712345678" with ISD_Code "44" becomes "44712345678"; with no
                        // ISD code it becomes "255712345678". A number already containing "255" is
                        // sent as it is.
                        if (!mobilenumber.Contains("255"))
                        {
                            if (!string.IsNullOrEmpty(isdcode))
                            {
                                mobilenumber = isdcode + mobilenumber;
                            }
                            else
                            {
                                mobilenumber = "255" + mobilenumber;
                            }
                        }
                        string mobileservice = mailsms.Mobile_Service;
                        SMSGateway.PushSMS(pwd, username, fromaddress, mobileservice, smsmessage, mobilenumber);
                    }
                    // Redirects after a successful return. The catch below also redirects to the
                    // same place, so the user gets no error message.
                    Response.Redirect("Dashboard.aspx");
                }
            }
            catch (Exception)
            {
                Response.Redirect("Dashboard.aspx");

            }
        }

        /// <summary>
        /// Forwards the application to ADS. It writes "Forward to ADS", inserts an ALE-stage
        /// comment, moves the stage record to Status_ID 3, optionally replaces the survey route
        /// report and texts ADS using template "3".
        /// </summary>
        protected void btnFADS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments a = new AddComments();
                    NewPermit p = new NewPermit();
                    ApplicationStatus ap = new ApplicationStatus();
                    UserDetails U = new UserDetails();
                    string validate = "";
                    long appstatus = 0;
                    long s = int.Parse(Session["Status"].ToString());
                    NewPermit n = p.GetStatus(pID);
                    if (n != null)
                    {
                        appstatus = n.StatusID;
                    }
                    UserDetails a1 = U.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (a1 != null)
                    {
                        validate = a1.Emp_Status;
                        // Unlike btnSubmit_Click, this switch acts on the result. An "Active"
                        // employee continues. An "InActive" one continues only while the stored
                        // status still matches the session. Any other Emp_Status redirects to the
                        // dashboard, which ends the request.
                        switch (validate)
                        {
                            case "Active":
                                break;


                            case "InActive":
                                if (appstatus != s)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                Response.Redirect("Dashboard.aspx");
                                break;
                        }
                    }
                    else if (appstatus != s)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    decimal Width = decimal.Parse(lblWidth.Text);
                    string filesurveyname;
                    // np is read before the status update. pno, the permit application number, is
                    // used below as the prefix of saved file names.
                    NewPermit np = p.GePDetails(pID);
                    p.Application_No = Convert.ToInt64(pID);
                    string pno = np.Permit_Application_No;
                    p.Status = "Forward to ADS";
                    p.UpdateStatus(p);


                    a.Emp_Detail_ID = (long)Session["EID"];
                    a.Application_No = np.Application_No;
                    a.Transporter_ID = np.Transporter_ID;
                    a.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    a.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit designa = p.GetStatus((int)pID);
                    if (designa != null)
                    {
                        designation = designa.Designation;
                    }
                    result = string.Equals(desg, designation);
                    if (result)
                    {
                        a.Designation = Session["Designation"].ToString();

                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                            a.Designation = Session["Designation"].ToString();
                        else
                            a.Designation = "Acting " + designa.Designation;
                    }
                    // Comments_Given "ALE", Comments_From "ALC" and Status_ID 2 mark this as a
                    // comment made at the ALE stage.
                    a.Status = "Forward to ADS";
                    a.Status_ID = 2;
                    a.Comments_Given = "ALE";
                    a.Comments_From = "ALC";
                    a.AuditBy = (long)Session["EID"];
                    a.InsertComments(a);
                    // The stage record moves to "ADS" with Status_ID 3, and SMS template "3" below
                    // matches this.
                    ap.Application_No = (int)pID;
                    ap.Status = "ADS";
                    ap.Status_ID = 3;
                    ap.Comments_From = dnation;
                    ap.Comments_Forward = "yes";
                    ap.AuditBy = (long)Session["EID"];
                    ap.UpdateComments(ap);
                    // The category is looked up by the application's number of escort vehicles. A
                    // route survey report is handled only when that category's Survey_Route_Report
                    // is exactly "yes".
                    CategoryDetails c = new CategoryDetails();
                    CategoryDetails cd = c.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
                    if (cd != null)
                    {
                        if (cd.Survey_Route_Report == "yes")
                        {
                            if (fuRoute.HasFile)
                            {
                                // The previous survey file is deleted before the new one is saved.
                                // If it is missing on disk, or np has no previous file name,
                                // File.Exists is false and nothing is deleted.
                                filesurveyname = f_Path + "/Survey/" + np.Survey_Route_Report;
                                if (File.Exists(filesurveyname))
                                {
                                    File.Delete(filesurveyname);
                                }
                                // Path.GetFileName removes any client-side directory part. An
                                // upload named "route.pdf" for permit "P123" is saved as
                                // Survey/"P123_route.pdf" under f_Path.
                                string fileName = Path.GetFileName(fuRoute.FileName);
                                fuRoute.SaveAs(f_Path + "/Survey/" + pno + "_" + fileName);
                                p.Survey_Route_Report = pno + "_" + fileName;
                                p.Survey_CT = fuRoute.PostedFile.ContentType;
                            }
                            else
                            {
                                // With no new upload, the existing file name and content type are
                                // written back so UpdateRoutePermit keeps the current report.
                                p.Survey_Route_Report = np.Survey_Route_Report;
                                p.Survey_CT = np.Survey_CT;
                            }
                            // p still carries the Application_No set before UpdateStatus, which
                            // lets UpdateRoutePermit reuse the same instance.
                            p.UpdateRoutePermit(p);
                        }
                    }


                    try
                    {
                        // Same swallowed notification as btnSubmit_Click, sent to the single ADS
                        // user returned by GetMobile("ADS") with template "3".
                        S_SMS salc = this.smss.getSMSText();
                        if (salc != null)
                        {
                            UserDetails alcmobile = U.GetMobile("ADS");
                            SText stext = this.smst.GetSMST("3");
                            if (!string.IsNullOrEmpty(alcmobile.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("3"))
                                {
                                    string username = salc.UserName;
                                    string pwd = Utility.DecodeFrom64(salc.PWD);
                                    string fromaddress = salc.From_Address;
                                    string message = "Application No : " + np.Permit_Application_No + " " + stext.E_Text;
                                    string mobilenumber = alcmobile.Mobile_Number;
                                    if (!mobilenumber.Contains("255"))
                                    {
                                        mobilenumber = "255" + mobilenumber;
                                    }
                                    string mobileservice = salc.Mobile_Service;
                                    SMSGateway.PushSMS(pwd, username, fromaddress, mobileservice, message, mobilenumber);
                                }

                            }
                        }
                    }
                    catch
                    {

                    }
                    // Reached after the stage change and the optional file replacement; it ends
                    // the request.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Only the exception message, not the full stack, is written to the response
                    // here.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Forwards the application to the Senior Engineer. It is the same as btnFADS_Click except
        /// that the stage record gets Status_ID 11, an optional ALE document can be replaced and
        /// template "11" is texted to the SE.
        /// </summary>
        protected void btnFSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments a = new AddComments();
                    NewPermit p = new NewPermit();
                    ApplicationStatus ap = new ApplicationStatus();
                    UserDetails U = new UserDetails();
                    string validate = "";
                    long appstatus = 0;
                    long s = int.Parse(Session["Status"].ToString());
                    NewPermit n = p.GetStatus(pID);
                    if (n != null)
                    {
                        appstatus = n.StatusID;
                    }
                    UserDetails a1 = U.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (a1 != null)
                    {
                        validate = a1.Emp_Status;
                        switch (validate)
                        {
                            case "Active":
                                break;


                            case "InActive":
                                if (appstatus != s)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                Response.Redirect("Dashboard.aspx");
                                break;
                        }
                    }
                    else if (appstatus != s)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    decimal Width = decimal.Parse(lblWidth.Text);
                    string filesurveyname; string filealeupload;
                    NewPermit np = p.GePDetails(pID);
                    p.Application_No = Convert.ToInt64(pID);
                    string pno = np.Permit_Application_No;
                    // The permit status text "Forward to SE" is written here, while the stage
                    // record below uses "Senior Engineer".
                    p.Status = "Forward to SE";
                    p.UpdateStatus(p);

                    a.Emp_Detail_ID = (long)Session["EID"];
                    a.Application_No = np.Application_No;
                    a.Transporter_ID = np.Transporter_ID;
                    a.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    a.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit designa = p.GetStatus((int)pID);
                    if (designa != null)
                    {
                        designation = designa.Designation;
                    }
                    result = string.Equals(desg, designation);
                    if (result)
                    {
                        a.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                            a.Designation = Session["Designation"].ToString();
                        else
                            a.Designation = "Acting " + designa.Designation;
                    }

                    // The comment is stored with the same ALE-stage markers as the ADS forward;
                    // only the Status text differs.
                    a.Status = "Forward to SE";
                    a.Status_ID = 2;
                    a.Comments_Given = "ALE";
                    a.Comments_From = "ALC";
                    a.AuditBy = (long)Session["EID"];
                    a.InsertComments(a);

                    // Status_ID 11 is the Senior Engineer stage id, and SMS template "11" below
                    // matches it.
                    ap.Application_No = (int)pID;
                    ap.Status = "Senior Engineer";
                    ap.Status_ID = 11;
                    ap.Comments_From = dnation;
                    ap.Comments_Forward = "yes";
                    ap.AuditBy = (long)Session["EID"];
                    ap.UpdateComments(ap);

                    // The ALE upload is handled for every application, not only when the category
                    // requires a survey. The old file under the ALE folder is deleted and the new
                    // one is saved as pno_filename.
                    if (fuALE.HasFile)
                    {
                        filealeupload = f_Path + "/ALE/" + np.ALE_FileName;
                        if (File.Exists(filealeupload))
                        {
                            File.Delete(filealeupload);
                        }
                        string fileName = Path.GetFileName(fuALE.FileName);
                        fuALE.SaveAs(f_Path + "/ALE/" + pno + "_" + fileName);
                        // UpdateALE receives p, so the permit number, file name and content type
                        // must all be set on p before the call.
                        p.Permit_Application_No = np.Permit_Application_No;
                        p.ALE_FileName = pno + "_" + fileName;
                        p.ALE_CT = fuALE.PostedFile.ContentType;
                        p.UpdateALE(p);
                    }

                    // The survey route report is handled exactly as in btnFADS_Click, after any
                    // ALE file update, on the same p instance.
                    CategoryDetails c = new CategoryDetails();
                    CategoryDetails cd = c.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
                    if (cd != null)
                    {
                        if (cd.Survey_Route_Report == "yes")
                        {
                            if (fuRoute.HasFile)
                            {
                                filesurveyname = f_Path + "/Survey/" + np.Survey_Route_Report;
                                if (File.Exists(filesurveyname))
                                {
                                    File.Delete(filesurveyname);
                                }
                                string fileName = Path.GetFileName(fuRoute.FileName);
                                fuRoute.SaveAs(f_Path + "/Survey/" + pno + "_" + fileName);
                                p.Survey_Route_Report = pno + "_" + fileName;
                                p.Survey_CT = fuRoute.PostedFile.ContentType;
                            }
                            else
                            {
                                p.Survey_Route_Report = np.Survey_Route_Report;
                                p.Survey_CT = np.Survey_CT;
                            }
                            p.UpdateRoutePermit(p);
                        }
                    }

                    try
                    {
                        S_SMS salc = this.smss.getSMSText();
                        if (salc != null)
                        {
                            // Only the single SE number from GetMobile("SE") is texted, using
                            // template "11".
                            UserDetails othermobile = U.GetMobile("SE");
                            SText stext = this.smst.GetSMST("11");
                            if (!string.IsNullOrEmpty(othermobile.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("11"))
                                {
                                    string username = salc.UserName;
                                    string pwd = Utility.DecodeFrom64(salc.PWD);
                                    string fromaddress = salc.From_Address;
                                    string message = "Application No : " + np.Permit_Application_No + " " + stext.E_Text;
                                    string mobilenumber = othermobile.Mobile_Number;
                                    if (!mobilenumber.Contains("255"))
                                    {
                                        mobilenumber = "255" + mobilenumber;
                                    }
                                    string mobileservice = salc.Mobile_Service;
                                    SMSGateway.PushSMS(pwd, username, fromaddress, mobileservice, message, mobilenumber);
                                }

                            }
                        }
                    }
                    catch
                    {

                    }
                    // Redirects once both optional uploads and the notification are done.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application from ALE to the ALC. It writes "Return to ALC", inserts an
        /// ALE-stage comment, sets the stage record back to Status_ID 1, optionally replaces the
        /// survey report and texts every ALC user with template "9".
        /// </summary>
        protected void btnRALC_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments a = new AddComments();
                    NewPermit p = new NewPermit();
                    ApplicationStatus ap = new ApplicationStatus();
                    UserDetails U = new UserDetails();
                    string validate = "";
                    long appstatus = 0;
                    long s = int.Parse(Session["Status"].ToString());
                    NewPermit n = p.GetStatus(pID);
                    if (n != null)
                    {
                        appstatus = n.StatusID;
                    }
                    UserDetails a1 = U.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (a1 != null)
                    {
                        validate = a1.Emp_Status;
                        switch (validate)
                        {
                            case "Active":
                                break;


                            case "InActive":
                                if (appstatus != s)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                Response.Redirect("Dashboard.aspx");
                                break;
                        }
                    }
                    else if (appstatus != s)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    string filesurveyname;
                    NewPermit np = p.GePDetails(pID);
                    p.Application_No = Convert.ToInt64(pID);
                    decimal Width = decimal.Parse(lblWidth.Text);
                    string pno = np.Permit_Application_No;
                    // The status text "Return to ALC" is written before the comment and stage
                    // updates, in the same order as the forward handlers.
                    p.Status = "Return to ALC";
                    p.UpdateStatus(p);

                    a.Emp_Detail_ID = (long)Session["EID"];
                    a.Application_No = np.Application_No;
                    a.Transporter_ID = np.Transporter_ID;
                    a.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    a.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit designa = p.GetStatus((int)pID);
                    if (designa != null)
                    {
                        designation = designa.Designation;
                    }
                    result = string.Equals(desg, designation);
                    if (result)
                    {
                        a.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                            a.Designation = Session["Designation"].ToString();
                        else
                            a.Designation = "Acting " + designa.Designation;
                    }
                    // The comment carries the same ALE-stage markers as the forward actions, with
                    // the return recorded only in Status.
                    a.Status = "Return to ALC";
                    a.Status_ID = 2;
                    a.Comments_Given = "ALE";
                    a.Comments_From = "ALC";
                    a.AuditBy = (long)Session["EID"];
                    a.InsertComments(a);

                    // Status "ALC" with Status_ID 1 returns the stage record to the ALC stage, and
                    // Comments_Return is set instead of Comments_Forward.
                    ap.Application_No = (int)pID;
                    ap.Status = "ALC";
                    ap.Status_ID = 1;
                    ap.Comments_From = dnation;
                    ap.Comments_Return = "yes";
                    ap.AuditBy = (long)Session["EID"];
                    ap.UpdateComments(ap);

                    // The survey report step runs on returns too, so a report uploaded while
                    // returning still replaces the stored one.
                    CategoryDetails c = new CategoryDetails();
                    CategoryDetails cd = c.CheckCategoryDetailsByNo(np.No_Of_Escor_Veh);
                    if (cd != null)
                    {
                        if (cd.Survey_Route_Report == "yes")
                        {
                            if (fuRoute.HasFile)
                            {
                                filesurveyname = f_Path + "/Survey/" + np.Survey_Route_Report;
                                if (File.Exists(filesurveyname))
                                {
                                    File.Delete(filesurveyname);
                                }
                                string fileName = Path.GetFileName(fuRoute.FileName);
                                fuRoute.SaveAs(f_Path + "/Survey/" + pno + "_" + fileName);
                                p.Survey_Route_Report = pno + "_" + fileName;
                                p.Survey_CT = fuRoute.PostedFile.ContentType;
                            }
                            else
                            {
                                p.Survey_Route_Report = np.Survey_Route_Report;
                                p.Survey_CT = np.Survey_CT;
                            }
                            p.UpdateRoutePermit(p);
                        }
                    }

                    try
                    {
                        S_SMS salc = this.smss.getSMSText();
                        if (salc != null)
                        {
                            // Unlike the forward handlers, every ALC user returned by
                            // GetMobileList is texted. Template "9" is used, which does not equal
                            // the new stage id of 1.
                            List<UserDetails> alcmobile = U.GetMobileList("ALC");
                            SText stext = this.smst.GetSMST("9");
                            // A null list sends nothing, and so does an empty list because the
                            // loop never runs.
                            if (alcmobile != null)
                            {
                                foreach (UserDetails mobileID in alcmobile)
                                {
                                    // ValidateSMSText is called once for each recipient. An
                                    // exception for any one recipient, such as a null
                                    // Mobile_Number, stops the loop and is swallowed, so later
                                    // recipients are not texted.
                                    if (smst.ValidateSMSText("9"))
                                    {
                                        string username = salc.UserName;
                                        string pwd = Utility.DecodeFrom64(salc.PWD);
                                        string fromaddress = salc.From_Address;
                                        // Each recipient receives the same message text; only the
                                        // number changes between iterations.
                                        string message = "Application No : " + np.Permit_Application_No + " " + stext.E_Text;
                                        string mobilenumber = mobileID.Mobile_Number;
                                        if (!mobilenumber.Contains("255"))
                                        {
                                            mobilenumber = "255" + mobilenumber;
                                        }
                                        string mobileservice = salc.Mobile_Service;
                                        SMSGateway.PushSMS(pwd, username, fromaddress, mobileservice, message, mobilenumber);
                                    }

                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                    // Redirects after the return, whether or not any ALC user could be texted.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Writes the exception message into the response, as the ADS and SE forward
                    // handlers do.
                    Response.Write(ex.Message);
                }
            }
        }
    }
}
