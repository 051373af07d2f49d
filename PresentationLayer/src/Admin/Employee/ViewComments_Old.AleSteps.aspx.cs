/*
 * Handles the action buttons on a staff page that passes a permit application to its next holder:
 * back to the applicant, back to ALC, or forward to ADS, SE or DSE. Each handler runs the same
 * steps in nearly the same order. It checks that the signed-in employee may act on the
 * application, writes the new permit status, inserts a comment row with the employee's text and
 * designation, writes an ApplicationStatus row naming the next holder, notifies by email or SMS,
 * and redirects to Dashboard.aspx. The handlers share page fields such as pID, desg, designation,
 * result, dnation, smss, smst and f_Path, and read the employee from the Session keys EID, Status,
 * EFullName and Designation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Net;
using System.IO;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using BusinessLayer.Service.PaymentService;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Returns the application to the applicant and notifies them by email and SMS. It does not
        /// check Page.IsValid, and any failure sends the user to the dashboard instead of showing a
        /// message.
        /// </summary>
        protected void btnTransporter_Click(object sender, EventArgs e)
        {
            // A missing Session entry, a failed lookup or a rejected email all land in the catch
            // below, which redirects with no error text. Writes already made before the failure
            // are not undone here.
            try
            {
                // Each business object is created fresh per click. It serves both as the caller of
                // its lookup and update methods and as the data carrier passed to them.
                AddComments aComments = new AddComments();
                NewPermit newPermit = new NewPermit();
                ApplicationStatus aStatus = new ApplicationStatus();
                UserDetails userdetail = new UserDetails();
                string estatus = "";
                long estatusid = 0;
                // Session Status is compared with the application's stored StatusID below. A
                // missing entry or non-numeric text throws here, before anything is written.
                long s1 = Int32.Parse(Session["Status"].ToString());
                // estatusid stays 0 when GetStatus finds no record, so such an application then
                // matches only a session Status of 0.
                NewPermit np2 = newPermit.GetStatus(pID);
                if (np2 != null)
                {
                    estatusid = np2.StatusID;
                }

                // Access rule: an employee whose assignment record says "Active" may act on any
                // application. An "InActive" employee, one with any other status, or one with no
                // assignment record may act only when the application's StatusID equals the
                // session Status. Example: an InActive employee with session Status 3 on an
                // application with StatusID 4 is redirected.
                UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                if (ud2 != null)
                {
                    estatus = ud2.Emp_Status;
                    if (estatus == "Active")
                    {

                    }
                    else if (estatus == "InActive")
                    {
                        if (estatusid != s1)
                        {
                            // Response.Redirect ends the request here, so none of the updates
                            // below are made for this click.
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                }
                else
                {
                    if (estatusid != s1)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                }

                // np3 is the full record read before the status change. It supplies the
                // application number and transporter for the comment, and the registration lookup
                // below.
                NewPermit np3 = newPermit.GePDetails(pID);
                // newPermit acts only as a carrier for the update: just Application_No and Status
                // are set before UpdateStatus writes the new status.
                newPermit.Application_No = pID;
                newPermit.Status = "Return to Applicant";
                newPermit.UpdateStatus(newPermit);

                Registration reg1 = new Registration();
                // The applicant's registration supplies the email address, contact name, phone
                // number and ISD code used by the notifications at the end.
                Registration reg2 = reg1.GetRegDetails(np3.Transporter_ID);


                aComments.Emp_Detail_ID = (long)Session["EID"];
                aComments.Application_No = np3.Application_No;
                aComments.Transporter_ID = np3.Transporter_ID;
                // The comment is stored HTML-encoded, so markup typed into txtComments is kept as
                // text in the comment history.
                aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                aComments.FullName = Session["EFullName"].ToString();
                desg = Session["Designation"].ToString();
                // The application's current designation is read again so the comment can record in
                // what capacity the employee acted.
                NewPermit np = newPermit.GetStatus((long)pID);
                if (np != null)
                {
                    designation = np.Designation;
                }

                // Designation rule: if the session designation equals the application's
                // designation, or the application is at "Approved for Payment" or "Issued Permit",
                // the employee's own designation is recorded. Otherwise the comment is marked as
                // acting for the application's designation.
                result = string.Equals(desg, designation);
                if (result == true)
                {
                    aComments.Designation = Session["Designation"].ToString();
                }
                else
                {
                    if ((designation == "Approved for Payment") || designation == "Issued Permit")
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        // Example: session Designation "ALE" on an application whose designation
                        // is "ADS" records "Acting ADS".
                        aComments.Designation = "Acting " + np.Designation;
                    }
                }
                // The comment row marks this step as a return to the applicant, with Status_ID 1,
                // Comments_Given "ALC" and Comments_From "Applicant". These literals differ per
                // handler and go into the comment history exactly as given.
                aComments.Status = "Return to Applicant";
                aComments.Status_ID = 1;
                aComments.Comments_Given = "ALC";
                aComments.Comments_From = "Applicant";
                aComments.AuditBy = (long)Session["EID"];

                aComments.InsertComments(aComments);

                // The status row hands the application back to the applicant: Status "Applicant",
                // Status_ID 0, and Comments_Return rather than Comments_Forward set to "yes".
                aStatus.Application_No = (long)pID;
                aStatus.Status = "Applicant";
                aStatus.Status_ID = 0;
                aStatus.Comments_From = dnation;
                aStatus.Comments_Return = "yes";
                aStatus.AuditBy = (long)Session["EID"];

                aStatus.UpdateComments(aStatus);

                //Send Mail to Applicant
                string to = reg2.Email_ID; //To address    
                string from = "noreply@permits.example"; //From address    
                string subject = "Your ePermit application having Issues";
                // The mail body is HTML (IsBodyHtml below). It is built as greeting, encoded
                // comment, then a fixed sign-off, with <br> tags for line breaks.
                string body = "Dear " + reg2.Contact_Person + ", <br><br>";
                body = body + AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permit Office";

                // Sending runs synchronously inside the try. If the server rejects the message,
                // the SMS step is skipped and the catch redirects, but the status and comment
                // writes above have already been made.
                var mm = new MailMessage(from, to, subject, body);
                mm.IsBodyHtml = true;
                var smtp = new SmtpClient("203.0.113.10", 587);
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential("noreply@permits.example", "<SMTP_PASSWORD>");
                smtp.Send(mm);

                // Send SMS 
                S_SMS ussds = smss.getSMSText();
                // SMS goes out only when getSMSText returns gateway settings. Their password is
                // passed through Utility.DecodeFrom64 before being handed to the gateway.
                if (ussds != null)
                {
                    string UserName = ussds.UserName;
                    string PWD = Utility.DecodeFrom64(ussds.PWD);
                    string From_Add = ussds.From_Address;
                    // The SMS text mirrors the email, but uses Environment.NewLine instead of HTML
                    // line breaks.
                    string text = "Dear " + reg2.Contact_Person + "," + Environment.NewLine;
                    text = text + AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + Environment.NewLine + "Regards," + Environment.NewLine + "DSE" + Environment.NewLine + "Permit Office";
                    string mobileno = reg2.Contact_Per_Home;
                    string ISD = reg2.ISD_Code;
                    // A number with "255" anywhere in it is used as stored. Otherwise the
                    // applicant's ISD code is put in front, or "255" when no ISD code is stored.
                    // Example: "712345678" with no ISD code becomes "255712345678".
                    if (!mobileno.Contains("255"))
                    {
                        if (!String.IsNullOrEmpty(ISD))
                        {
                            mobileno = ISD + mobileno;
                        }
                        else
                        {
                            mobileno = "255" + mobileno;
                        }
                    }
                    string sendermobno = ussds.Mobile_Service;
                    SMSGateway.PushSMS(PWD, UserName, From_Add, sendermobno, text, mobileno);
                }
                // The success path also ends on the dashboard, so the user never sees this page
                // again after acting.
                Response.Redirect("Dashboard.aspx");
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
        }

        /// <summary>
        /// Forwards the application to ADS once page validators pass. Unlike the applicant return,
        /// a failure writes the exception message into the response instead of redirecting.
        /// </summary>
        protected void btnFADS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments aComments = new AddComments();
                    NewPermit newPermit = new NewPermit();
                    ApplicationStatus aStatus = new ApplicationStatus();
                    UserDetails userdetail = new UserDetails();
                    string estatus = "";
                    long estatusid = 0;
                    // Same access check as in every handler: an Active employee passes, and anyone
                    // else must hold a session Status equal to the application's StatusID.
                    long s1 = Int32.Parse(Session["Status"].ToString());

                    NewPermit np2 = newPermit.GetStatus(pID);
                    if (np2 != null)
                    {
                        estatusid = np2.StatusID;
                    }

                    UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                    if (ud2 != null)
                    {
                        estatus = ud2.Emp_Status;
                        if (estatus == "Active")
                        {

                        }
                        else if (estatus == "InActive")
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // lblWidth must hold decimal text. If Decimal.Parse throws, the catch writes
                    // the message before any status, comment or file change has been made.
                    decimal ton = Decimal.Parse(lblWidth.Text);
                    NewPermit np3 = newPermit.GePDetails(pID);
                    newPermit.Application_No = pID;
                    // The permit application number becomes the prefix of any survey file saved
                    // below.
                    string estatus1 = np3.Permit_Application_No;
                    newPermit.Status = "Forward to ADS";
                    // The permit status changes before the comment is inserted, so a failure in
                    // InsertComments leaves the new status in place.
                    newPermit.UpdateStatus(newPermit);


                    aComments.Emp_Detail_ID = (long)Session["EID"];
                    aComments.Application_No = np3.Application_No;
                    aComments.Transporter_ID = np3.Transporter_ID;
                    aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    aComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit np = newPermit.GetStatus((long)pID);
                    if (np != null)
                    {
                        designation = np.Designation;
                    }

                    result = string.Equals(desg, designation);
                    if (result == true)
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if ((designation == "Approved for Payment") || designation == "Issued Permit")
                        {
                            aComments.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            aComments.Designation = "Acting " + np.Designation;
                        }
                    }
                    // The comment is recorded as Status_ID 2, given by ALE and coming from ALC.
                    // The status row below names ADS with Status_ID 3 and marks the step as a
                    // forward.
                    aComments.Status = "Forward to ADS";
                    aComments.Status_ID = 2;
                    aComments.Comments_Given = "ALE";
                    aComments.Comments_From = "ALC";
                    aComments.AuditBy = (long)Session["EID"];

                    aComments.InsertComments(aComments);

                    aStatus.Application_No = (long)pID;
                    aStatus.Status = "ADS";
                    aStatus.Status_ID = 3;
                    aStatus.Comments_From = dnation;
                    aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];

                    aStatus.UpdateComments(aStatus);

                    // Route survey handling runs only when the category found for the
                    // application's No_Of_Escor_Veh value has Survey_Route_Report set to "yes". A
                    // missing category skips it.
                    CategoryDetails cd = new CategoryDetails();
                    CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(np3.No_Of_Escor_Veh);
                    if ((cd1 != null) && (cd1.Survey_Route_Report == "yes"))
                    {
                        // A new upload replaces the old file. The stored report name is deleted
                        // from f_Path/Survey if that file exists, then the upload is saved under a
                        // new name. Example: application "P100" and upload "route.pdf" give
                        // "P100_route.pdf".
                        if (fuRoute.HasFile)
                        {
                            string pat = f_Path + "/Survey/" + np3.Survey_Route_Report;
                            if (System.IO.File.Exists(pat))
                            {
                                System.IO.File.Delete(pat);
                            }
                            // Path.GetFileName keeps only the name part of the posted file name,
                            // dropping any folder the browser sent with it.
                            string fileName = System.IO.Path.GetFileName(fuRoute.FileName);
                            fuRoute.SaveAs(f_Path + "/Survey/" + estatus1 + "_" + fileName);
                            newPermit.Survey_Route_Report = estatus1 + "_" + fileName;
                            newPermit.Survey_CT = fuRoute.PostedFile.ContentType;
                        }
                        else
                        {
                            // With no upload, the stored report name and content type are copied
                            // onto newPermit, so UpdateRoutePermit receives the current values
                            // rather than empty ones.
                            newPermit.Survey_Route_Report = np3.Survey_Route_Report;
                            newPermit.Survey_CT = np3.Survey_CT;
                        }
                        // newPermit still carries the Application_No and Status set before
                        // UpdateStatus, alongside the report fields set just above.
                        newPermit.UpdateRoutePermit(newPermit);
                    }

                    // SMS errors are swallowed by this inner catch, so a gateway or lookup failure
                    // cannot stop the redirect. The database and file changes above stay in place
                    // either way.
                    try
                    {
                        //send SMS
                        S_SMS ussds = smss.getSMSText();
                        if (ussds != null)
                        {
                            // One ADS user's mobile number and SMS template "3" are looked up. A
                            // message is sent only if that number is non-empty and ValidateSMSText
                            // accepts the template.
                            UserDetails ud = userdetail.GetMobile("ADS");
                            SText st = smst.GetSMST("3");
                            if (!String.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("3"))
                            {
                                string UserName = ussds.UserName;
                                string PWD = Utility.DecodeFrom64(ussds.PWD);
                                string From_Add = ussds.From_Address;
                                // Message text is the permit application number followed by the
                                // template's E_Text.
                                string text = "Application No : " + np3.Permit_Application_No + " " + st.E_Text;
                                string mobileno = ud.Mobile_Number;
                                // Staff numbers without "255" anywhere in them get "255" in front.
                                // No ISD code is consulted here.
                                if (!mobileno.Contains("255"))
                                {
                                    mobileno = "255" + mobileno;
                                }
                                string sendermobno = ussds.Mobile_Service;
                                SMSGateway.PushSMS(PWD, UserName, From_Add, sendermobno, text, mobileno);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Reached after the SMS step whether or not a message went out.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Any other failure leaves the user on this page with only the exception text
                    // written out.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as the ADS forward, including the lblWidth parse and survey file step. It
        /// hands the application to Senior Engineer instead, with status-row Status_ID 11 and SMS
        /// template "11".
        /// </summary>
        protected void btnFSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments aComments = new AddComments();
                    NewPermit newPermit = new NewPermit();
                    ApplicationStatus aStatus = new ApplicationStatus();
                    UserDetails userdetail = new UserDetails();
                    string estatus = "";
                    long estatusid = 0;
                    // Same access check as the other handlers; a non-Active employee whose session
                    // Status differs from the application's StatusID is redirected before any
                    // change.
                    long s1 = Int32.Parse(Session["Status"].ToString());

                    NewPermit np2 = newPermit.GetStatus(pID);
                    if (np2 != null)
                    {
                        estatusid = np2.StatusID;
                    }

                    UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                    if (ud2 != null)
                    {
                        estatus = ud2.Emp_Status;
                        if (estatus == "Active")
                        {

                        }
                        else if (estatus == "InActive")
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // A non-decimal lblWidth value throws here, before anything is written.
                    decimal ton = Decimal.Parse(lblWidth.Text);
                    NewPermit np3 = newPermit.GePDetails(pID);
                    newPermit.Application_No = pID;
                    string estatus1 = np3.Permit_Application_No;
                    newPermit.Status = "Forward to SE";
                    newPermit.UpdateStatus(newPermit);


                    aComments.Emp_Detail_ID = (long)Session["EID"];
                    aComments.Application_No = np3.Application_No;
                    aComments.Transporter_ID = np3.Transporter_ID;
                    aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    aComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit np = newPermit.GetStatus((long)pID);
                    if (np != null)
                    {
                        designation = np.Designation;
                    }

                    result = string.Equals(desg, designation);
                    if (result == true)
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if ((designation == "Approved for Payment") || designation == "Issued Permit")
                        {
                            aComments.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            aComments.Designation = "Acting " + np.Designation;
                        }
                    }
                    // The comment row uses the same Status_ID, Comments_Given and Comments_From
                    // values as the ADS forward; only the Status text differs.
                    aComments.Status = "Forward to SE";
                    aComments.Status_ID = 2;
                    aComments.Comments_Given = "ALE";
                    aComments.Comments_From = "ALC";
                    aComments.AuditBy = (long)Session["EID"];

                    aComments.InsertComments(aComments);

                    aStatus.Application_No = (long)pID;
                    // The status row names "Senior Engineer" with Status_ID 11 as the next holder
                    // and marks the step as a forward.
                    aStatus.Status = "Senior Engineer";
                    aStatus.Status_ID = 11;
                    aStatus.Comments_From = dnation;
                    aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];

                    aStatus.UpdateComments(aStatus);

                    CategoryDetails cd = new CategoryDetails();
                    CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(np3.No_Of_Escor_Veh);
                    // Same survey file rule as the ADS forward: replace on upload, otherwise carry
                    // over the stored name and content type.
                    if ((cd1 != null) && (cd1.Survey_Route_Report == "yes"))
                    {
                        if (fuRoute.HasFile)
                        {
                            string pat = f_Path + "/Survey/" + np3.Survey_Route_Report;
                            if (System.IO.File.Exists(pat))
                            {
                                System.IO.File.Delete(pat);
                            }
                            string fileName = System.IO.Path.GetFileName(fuRoute.FileName);
                            fuRoute.SaveAs(f_Path + "/Survey/" + estatus1 + "_" + fileName);
                            newPermit.Survey_Route_Report = estatus1 + "_" + fileName;
                            newPermit.Survey_CT = fuRoute.PostedFile.ContentType;
                        }
                        else
                        {
                            newPermit.Survey_Route_Report = np3.Survey_Route_Report;
                            newPermit.Survey_CT = np3.Survey_CT;
                        }
                        newPermit.UpdateRoutePermit(newPermit);
                    }

                    try
                    {
                        //send SMS
                        S_SMS ussds = smss.getSMSText();
                        if (ussds != null)
                        {
                            // Unlike the other forwards, the SMS recipient is looked up by the
                            // application's own Designation, from the np record read for the
                            // designation check, rather than by a fixed role name.
                            UserDetails ud = userdetail.GetMobile(np.Designation);
                            SText st = smst.GetSMST("11");
                            // The text goes out only when that user has a mobile number and
                            // template "11" passes ValidateSMSText.
                            if (!String.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("11"))
                            {
                                string UserName = ussds.UserName;
                                string PWD = Utility.DecodeFrom64(ussds.PWD);
                                string From_Add = ussds.From_Address;
                                string text = "Application No : " + np3.Permit_Application_No + " " + st.E_Text;
                                string mobileno = ud.Mobile_Number;
                                if (!mobileno.Contains("255"))
                                {
                                    mobileno = "255" + mobileno;
                                }
                                string sendermobno = ussds.Mobile_Service;
                                SMSGateway.PushSMS(PWD, UserName, From_Add, sendermobno, text, mobileno);
                            }
                        }
                    }
                    catch
                    {
                    }
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }


        /// <summary>
        /// Returns the application to ALC. It shares the validation, access check, lblWidth parse,
        /// survey file step and error handling of the forward handlers, but notifies every ALC user
        /// instead of one.
        /// </summary>
        protected void btnRALC_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments aComments = new AddComments();
                    NewPermit newPermit = new NewPermit();
                    ApplicationStatus aStatus = new ApplicationStatus();
                    UserDetails userdetail = new UserDetails();
                    string estatus = "";
                    long estatusid = 0;
                    // Session Status is parsed before any lookup, so a missing entry fails the
                    // click with its message written out and nothing changed.
                    long s1 = Int32.Parse(Session["Status"].ToString());

                    NewPermit np2 = newPermit.GetStatus(pID);
                    if (np2 != null)
                    {
                        estatusid = np2.StatusID;
                    }

                    UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                    if (ud2 != null)
                    {
                        estatus = ud2.Emp_Status;
                        if (estatus == "Active")
                        {

                        }
                        else if (estatus == "InActive")
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // Here the record is read before the lblWidth parse, but nothing is written
                    // until UpdateStatus, so a parse failure still changes nothing.
                    NewPermit np3 = newPermit.GePDetails(pID);
                    newPermit.Application_No = pID;
                    decimal ton = Decimal.Parse(lblWidth.Text);
                    string estatus1 = np3.Permit_Application_No;
                    newPermit.Status = "Return to ALC";
                    newPermit.UpdateStatus(newPermit);


                    aComments.Emp_Detail_ID = (long)Session["EID"];
                    aComments.Application_No = np3.Application_No;
                    aComments.Transporter_ID = np3.Transporter_ID;
                    aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    aComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit np = newPermit.GetStatus((long)pID);
                    if (np != null)
                    {
                        designation = np.Designation;
                    }

                    result = string.Equals(desg, designation);
                    if (result == true)
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if ((designation == "Approved for Payment") || designation == "Issued Permit")
                        {
                            aComments.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            aComments.Designation = "Acting " + np.Designation;
                        }
                    }
                    // The comment row carries Status "Return to ALC" with the same Status_ID 2 and
                    // ALE/ALC values used by the forwards.
                    aComments.Status = "Return to ALC";
                    aComments.Status_ID = 2;
                    aComments.Comments_Given = "ALE";
                    aComments.Comments_From = "ALC";
                    aComments.AuditBy = (long)Session["EID"];

                    aComments.InsertComments(aComments);

                    aStatus.Application_No = (long)pID;
                    // The status row names ALC with Status_ID 1 and sets Comments_Return instead
                    // of Comments_Forward, marking the step as a return.
                    aStatus.Status = "ALC";
                    aStatus.Status_ID = 1;
                    aStatus.Comments_From = dnation;
                    aStatus.Comments_Return = "yes";
                    aStatus.AuditBy = (long)Session["EID"];

                    aStatus.UpdateComments(aStatus);

                    CategoryDetails cd = new CategoryDetails();
                    CategoryDetails cd1 = cd.CheckCategoryDetailsByNo(np3.No_Of_Escor_Veh);
                    // Survey report handling is the same as in the forward handlers and depends
                    // only on the category, not on the direction of the step.
                    if ((cd1 != null) && (cd1.Survey_Route_Report == "yes"))
                    {
                        if (fuRoute.HasFile)
                        {
                            string pat = f_Path + "/Survey/" + np3.Survey_Route_Report;
                            if (System.IO.File.Exists(pat))
                            {
                                System.IO.File.Delete(pat);
                            }
                            string fileName = System.IO.Path.GetFileName(fuRoute.FileName);
                            fuRoute.SaveAs(f_Path + "/Survey/" + estatus1 + "_" + fileName);
                            newPermit.Survey_Route_Report = estatus1 + "_" + fileName;
                            newPermit.Survey_CT = fuRoute.PostedFile.ContentType;
                        }
                        else
                        {
                            newPermit.Survey_Route_Report = np3.Survey_Route_Report;
                            newPermit.Survey_CT = np3.Survey_CT;
                        }
                        newPermit.UpdateRoutePermit(newPermit);
                    }

                    try
                    {
                        //send SMS
                        S_SMS ussds = smss.getSMSText();
                        if (ussds != null)
                        {
                            // Every user from GetMobileList("ALC") gets the same text built from
                            // template "9", and a null list sends nothing. The first exception
                            // inside the loop, such as a null number, ends it, so later users in
                            // the list get no message.
                            List<UserDetails> ud = userdetail.GetMobileList("ALC");
                            SText st = smst.GetSMST("9");
                            if (ud != null)
                            {
                                foreach (UserDetails u in ud)
                                {
                                    // ValidateSMSText("9") is checked again for each user, while
                                    // the template text is read once before the loop.
                                    if (smst.ValidateSMSText("9"))
                                    {
                                        string UserName = ussds.UserName;
                                        string PWD = Utility.DecodeFrom64(ussds.PWD);
                                        string From_Add = ussds.From_Address;
                                        string text = "Application No : " + np3.Permit_Application_No + " " + st.E_Text;
                                        string mobileno = u.Mobile_Number;
                                        if (!mobileno.Contains("255"))
                                        {
                                            mobileno = "255" + mobileno;
                                        }
                                        string sendermobno = ussds.Mobile_Service;
                                        SMSGateway.PushSMS(PWD, UserName, From_Add, sendermobno, text, mobileno);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The redirect follows the SMS loop regardless of how many messages went out.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application straight to the applicant from this step and emails the
        /// applicant. It skips page validation, and any exception redirects to the dashboard.
        /// </summary>
        protected void btnALERT_Click(object sender, EventArgs e)
        {
            try
            {
                AddComments aComments = new AddComments();
                NewPermit newPermit = new NewPermit();
                ApplicationStatus aStatus = new ApplicationStatus();
                UserDetails userdetail = new UserDetails();
                string estatus = "";
                long estatusid = 0;
                // Same access check as the other handlers, run before the application record is
                // read.
                long s1 = Int32.Parse(Session["Status"].ToString());
                NewPermit np2 = newPermit.GetStatus(pID);
                if (np2 != null)
                {
                    estatusid = np2.StatusID;
                }

                UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                if (ud2 != null)
                {
                    estatus = ud2.Emp_Status;
                    if (estatus == "Active")
                    {

                    }
                    else if (estatus == "InActive")
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                }
                else
                {
                    if (estatusid != s1)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                }

                // np3 is read before any change and supplies the application number, transporter
                // and, later, the registration lookup.
                NewPermit np3 = newPermit.GePDetails(pID);
                aComments.Emp_Detail_ID = (long)Session["EID"];
                aComments.Application_No = np3.Application_No;
                aComments.Transporter_ID = np3.Transporter_ID;
                aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                aComments.FullName = Session["EFullName"].ToString();
                desg = Session["Designation"].ToString();
                NewPermit np = newPermit.GetStatus((long)pID);
                if (np != null)
                {
                    designation = np.Designation;
                }

                result = string.Equals(desg, designation);
                if (result == true)
                {
                    aComments.Designation = Session["Designation"].ToString();
                }
                else
                {
                    if ((designation == "Approved for Payment") || designation == "Issued Permit")
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        aComments.Designation = "Acting " + np.Designation;
                    }
                }
                // This comment row uses Status_ID 2 with Comments_Given "ALE" and Comments_From
                // "ALC". The applicant return in btnTransporter_Click uses 1 with "ALC" and
                // "Applicant".
                aComments.Status = "Return to Applicant";
                aComments.Status_ID = 2;
                aComments.Comments_Given = "ALE";
                aComments.Comments_From = "ALC";
                aComments.AuditBy = (long)Session["EID"];

                // In this handler the comment is inserted before any status change, so a failure
                // in InsertComments leaves the permit status and status rows untouched.
                aComments.InsertComments(aComments);

                newPermit.UpdateStatus(np3);
                aStatus.Application_No = (long)pID;
                // The status row matches the other applicant return: Status "Applicant", Status_ID
                // 0, with Comments_Return set to "yes".
                aStatus.Status = "Applicant";
                aStatus.Status_ID = 0;
                aStatus.Comments_From = dnation;
                aStatus.Comments_Return = "yes";
                aStatus.AuditBy = (long)Session["EID"];

                aStatus.UpdateComments(aStatus);

                // The carrier object then sets "Return to Applicant" on application pID, after the
                // status row has been written.
                newPermit.Application_No = pID;
                newPermit.Status = "Return to Applicant";
                newPermit.UpdateStatus(newPermit);

                Registration reg1 = new Registration();
                // The registration of the application's transporter gives the email address and
                // contact name used in the mail.
                Registration reg2 = reg1.GetRegDetails(np3.Transporter_ID);
                //Send Mail to Applicant
                string to = reg2.Email_ID; //To address    
                string from = "noreply@permits.example"; //From address    
                string subject = "Your ePermit application having Issues";
                string body = "Dear " + reg2.Contact_Person + ", <br><br>";
                // The comment is encoded before going into the HTML body, placed between the
                // greeting and the fixed sign-off.
                body = body + AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permit Office";

                var mm = new MailMessage(from, to, subject, body);
                mm.IsBodyHtml = true;
                var smtp = new SmtpClient("203.0.113.10", 587);
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new NetworkCredential("noreply@permits.example", "<SMTP_PASSWORD>");
                // A send failure lands in the catch and redirects, after the comment and status
                // writes above have been made.
                smtp.Send(mm);

                S_SMS ussds = smss.getSMSText();
                if (ussds != null)
                {
                    string UserName = ussds.UserName;
                    string PWD = Utility.DecodeFrom64(ussds.PWD);
                    string From_Add = ussds.From_Address;
                    string text = "Dear " + reg2.Contact_Person + "," + Environment.NewLine;
                    text = text + AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + Environment.NewLine + "Regards," + Environment.NewLine + "DSE" + Environment.NewLine + "Permit Office";
                    string mobileno = reg2.Contact_Per_Home;
                    string ISD = reg2.ISD_Code;
                    if (!mobileno.Contains("255"))
                    {
                        if (!String.IsNullOrEmpty(ISD))
                        {
                            mobileno = ISD + mobileno;
                        }
                        else
                        {
                            mobileno = "255" + mobileno;
                        }
                    }
                    string sendermobno = ussds.Mobile_Service;
                }
                // The success path ends on the dashboard, the same as the failure path.
                Response.Redirect("Dashboard.aspx");
            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
        }

        /// <summary>
        /// Forwards the application to DSE after validation passes. It has no lblWidth parse and no
        /// survey file step, so only the status, comment, status row and one SMS are involved.
        /// </summary>
        protected void btnFDSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments aComments = new AddComments();
                    NewPermit newPermit = new NewPermit();
                    ApplicationStatus aStatus = new ApplicationStatus();
                    UserDetails userdetail = new UserDetails();
                    string estatus = "";
                    long estatusid = 0;
                    // Same access check as every handler: Active employees pass, and others need a
                    // session Status equal to the application's StatusID.
                    long s1 = Int32.Parse(Session["Status"].ToString());

                    NewPermit np2 = newPermit.GetStatus(pID);
                    if (np2 != null)
                    {
                        estatusid = np2.StatusID;
                    }

                    UserDetails ud2 = userdetail.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                    if (ud2 != null)
                    {
                        estatus = ud2.Emp_Status;
                        if (estatus == "Active")
                        {

                        }
                        else if (estatus == "InActive")
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (estatusid != s1)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (estatusid != s1)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    NewPermit np3 = newPermit.GePDetails(pID);
                    newPermit.Application_No = pID;
                    // The status text is written before the comment, so a failure in the comment
                    // insert leaves the permit at "Forward to DSE".
                    newPermit.Status = "Forward to DSE";
                    newPermit.UpdateStatus(newPermit);


                    aComments.Emp_Detail_ID = (long)Session["EID"];
                    aComments.Application_No = np3.Application_No;
                    aComments.Transporter_ID = np3.Transporter_ID;
                    aComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    aComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit np = newPermit.GetStatus((long)pID);
                    if (np != null)
                    {
                        designation = np.Designation;
                    }

                    result = string.Equals(desg, designation);
                    if (result == true)
                    {
                        aComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if ((designation == "Approved for Payment") || designation == "Issued Permit")
                        {
                            aComments.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            aComments.Designation = "Acting " + np.Designation;
                        }
                    }
                    // The comment row uses Status_ID 3 with Comments_Given "ADS" and Comments_From
                    // "ALE". These are one step further along than the values used by the forwards
                    // to ADS and SE.
                    aComments.Status = "Forward to DSE";
                    aComments.Status_ID = 3;
                    aComments.Comments_Given = "ADS";
                    aComments.Comments_From = "ALE";
                    aComments.AuditBy = (long)Session["EID"];

                    aComments.InsertComments(aComments);

                    aStatus.Application_No = (long)pID;
                    // The status row names DSE with Status_ID 4 and marks the step as a forward.
                    aStatus.Status = "DSE";
                    aStatus.Status_ID = 4;
                    aStatus.Comments_From = dnation;
                    aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];

                    aStatus.UpdateComments(aStatus);

                    try
                    {
                        //send SMS
                        S_SMS ussds = smss.getSMSText();
                        if (ussds != null)
                        {
                            // One DSE user's number and template "4" are looked up. The SMS is
                            // skipped when the number is empty or the template fails validation,
                            // and any exception here is swallowed by the inner catch.
                            UserDetails ud = userdetail.GetMobile("DSE");
                            SText st = smst.GetSMST("4");
                            if (!String.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("4"))
                            {
                                string UserName = ussds.UserName;
                                string PWD = Utility.DecodeFrom64(ussds.PWD);
                                string From_Add = ussds.From_Address;
                                string text = "Application No : " + np3.Permit_Application_No + " " + st.E_Text;
                                string mobileno = ud.Mobile_Number;
                                if (!mobileno.Contains("255"))
                                {
                                    mobileno = "255" + mobileno;
                                }
                                string sendermobno = ussds.Mobile_Service;
                                SMSGateway.PushSMS(PWD, UserName, From_Add, sendermobno, text, mobileno);
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Reached after the SMS step whether or not a message was sent.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Failures in the main steps keep the user on this page with the exception
                    // message written out.
                    Response.Write(ex.Message);
                }
            }
        }
    }
}
