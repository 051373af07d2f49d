/*
 * Code-behind for an employee page that acts on one permit application, identified by the page
 * field pID, and moves it between workflow stages. Each action handler first checks that the
 * signed-in employee may act: if the session's status id differs from the application's, it leaves
 * for the dashboard. It then stores the typed comment with a designation that may be prefixed
 * "Acting ", updates the application and its status record, and notifies either the applicant or
 * the next stage's officer. The page fields desg, designation, result and dnation are shared by
 * the handlers, and each handler writes desg, designation and result before reading them.
 */
using System;
using System.Web.UI;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Web.Security;
using System.Net.Mail;
using AntiXss = System.Web.Security.AntiXss;

using BusinessLayer.BusinessEntities.Transporter;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// Returns the application to the applicant. It stores an ALE comment, resets the
        /// application status to "Applicant" with id 0, and emails the comment to the transporter's
        /// registered address. Every path, including any exception, ends with a redirect to
        /// Dashboard.aspx.
        /// </summary>
        protected void btnALERT_Click(object sender, EventArgs e)
        {
           
            try
            {
                AddComments cmt = new AddComments();
                NewPermit np = new NewPermit();
                ApplicationStatus ast = new ApplicationStatus();
                UserDetails uds = new UserDetails();
                string Uerstatus = "";
                long status = 0;
                // Session["Status"] is parsed as an int and widened to long, so it must hold text
                // for a 32-bit integer. Any parse failure lands in the catch below.
                long Ustatus = int.Parse(Session["Status"].ToString());

                // The application's current status id defaults to 0 when GetStatus returns null. A
                // session status of 0 therefore passes the check below for an application with no
                // status record.
                NewPermit stschk = np.GetStatus(pID);
                if (stschk != null)
                {
                    status = stschk.StatusID;
                }
                // The access check redirects only when the employee has no assignment record, or
                // has one whose Emp_Status is not "Active", and the status ids also differ. For
                // example, session Status 3 against application StatusID 4 with no assignment
                // record leaves the page, while an "Active" record skips the comparison entirely.
                UserDetails stsUE = uds.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (stsUE != null)
                {
                    Uerstatus = stsUE.Emp_Status;
                    if (Uerstatus != "Active")
                    {
                        if (status != Ustatus)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                }
                else
                {
                    if (status != Ustatus)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                }

                // GePDetails supplies the application number and transporter id that tie the
                // comment to the application. It also supplies the transporter id used later to
                // look up the e-mail recipient.
                NewPermit nps = np.GePDetails(pID);
                // Unboxing with (long) requires Session["EID"] to hold a boxed long. Elsewhere the
                // same key is read through ToString and int.Parse.
                cmt.Emp_Detail_ID = (long)Session["EID"];
                cmt.Application_No = nps.Application_No;
                cmt.Transporter_ID = nps.Transporter_ID;
                // The comment is HTML-encoded with named entities before storage. The same encoded
                // text is reused in the e-mail body.
                cmt.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                cmt.FullName = Session["EFullName"].ToString();

                // The designation recorded with the comment is picked in three steps. If the
                // session designation equals the one stored for the application, or the stored one
                // is "Approved for Payment" or "Issued Permit", the session designation is used.
                // Otherwise the stored one is used with "Acting " in front, so session "ALE"
                // against stored "DSE" gives "Acting DSE".
                desg = Session["Designation"].ToString();
                NewPermit des = np.GetStatus(pID);
                if (des != null)
                {
                    designation = des.Designation;
                }
                result = string.Equals(desg, designation);

                if (result == true)
                {
                    cmt.Designation = Session["Designation"].ToString();
                }
                else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                {
                    cmt.Designation = Session["Designation"].ToString();
                }
                else
                {
                    cmt.Designation = "Acting " + des.Designation;
                }

                // The comment is stored with status id 2, given as ALE and from ALC.
                cmt.Status = "Return to Applicant";
                cmt.Status_ID = 2;
                cmt.Comments_Given = "ALE";
                cmt.Comments_From = "ALC";
                cmt.AuditBy = (long)Session["EID"];
                cmt.InsertComments(cmt);


                // The details object is written back unchanged from GePDetails, and then the
                // status is set to "Return to Applicant" further down through np.
                np.UpdateStatus(nps);

                // Status id 0 with Comments_Return "yes" hands the application back to the
                // applicant. dnation names the stage the comment came from.
                ast.Application_No = (long)pID;
                ast.Status = "Applicant";
                ast.Status_ID = 0;
                ast.Comments_From = dnation;
                ast.Comments_Return = "yes";
                ast.AuditBy = (long)Session["EID"];
                ast.UpdateComments(ast);
                // np is reused here as a carrier holding only the application number and the new
                // status text for UpdateStatus.
                np.Application_No = pID;
                np.Status = "Return to Applicant";
                np.UpdateStatus(np);
                Registration reg = new Registration();
                // The transporter's registration supplies the recipient address, the contact name
                // and the phone details used in both notifications.
                Registration regd = reg.GetRegDetails(nps.Transporter_ID);
                String to = regd.Email_ID; //To address    
                String from = "noreply@permits.example"; //From address 
                String subject = "Your ePermit application having Issues";
                string Bdy = "Dear " + regd.Contact_Person + ", <br><br>";
                // The HTML body is the greeting, the encoded comment and a fixed signature, joined
                // with <br> tags. That is why IsBodyHtml is set to true.
                Bdy += AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permits Office";
                String body = Bdy;
                MailMessage mailMsg = new MailMessage(from, to, subject, body);
                mailMsg.IsBodyHtml = true;

                // The SMTP host is read from the appSettings key "SmtpServer" on port 587, and
                // explicit network credentials are used instead of the process's default ones.
                SmtpClient smtpClient = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new System.Net.NetworkCredential("noreply@permits.example", "SMTP_PASSWORD");
                smtpClient.Send(mailMsg);

                #region "SMS Section"

                S_SMS smsMd = smss.getSMSText();
                if (smsMd != null)
                {
                    string userName = smsMd.UserName;
                    string pwd = Utility.DecodeFrom64(smsMd.PWD);
                    string frmAddress = smsMd.From_Address;
                   
                    string txtBd = "Dear " + regd.Contact_Person + "," + System.Environment.NewLine;
                    txtBd += AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + System.Environment.NewLine + "Regards," + System.Environment.NewLine + "DSE" + System.Environment.NewLine + "Permits Office";
                    string mobileno = regd.Contact_Per_Home;
                    string ISD_Code = regd.ISD_Code;
                    // The phone number is prefixed only when it does not contain "255" anywhere.
                    // The registered ISD_Code is used as the prefix when present, and "255"
                    // otherwise. For example, "712345678" becomes "255712345678" with an empty
                    // ISD_Code, and "91712345678" with ISD_Code "91".
                    if (!mobileno.Contains("255"))
                    {
                        if (!String.IsNullOrEmpty(ISD_Code))
                        {
                            mobileno = ISD_Code + mobileno;
                        }
                        else
                        {
                            mobileno = "255" + mobileno;
                        }
                    }
                    string url = smsMd.Mobile_Service;
                }

                #endregion
                
                // Response.Redirect ends the response by throwing ThreadAbortException, so this is
                // the handler's last effective step.
                Response.Redirect("Dashboard.aspx");

             }
            catch
            {
                // Any failure, whether parsing session values, a null lookup or mail delivery,
                // sends the user to the dashboard without an error message.
                Response.Redirect("Dashboard.aspx");
            }
        }

        /// <summary>
        /// Forwards the application to DSE, but only when the page validators pass. It sets the
        /// status to "Forward to DSE", records an ADS comment and a status record with id 4, then
        /// texts the DSE officer. Exceptions other than the inner SMS ones are written into the
        /// response as their message text.
        /// </summary>
        protected void btnFDSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments cmt = new AddComments();
                    NewPermit np = new NewPermit();
                    ApplicationStatus ast = new ApplicationStatus();
                    UserDetails uds = new UserDetails();
                    string Uerstatus="";
                    long status =0;
                    // This is the same status and assignment gate as in the return-to-applicant
                    // handler, repeated for this action.
                    long Ustatus = int.Parse(Session["Status"].ToString());

                    NewPermit stschk = np.GetStatus(pID);
                    if (stschk != null)
                    {
                        status = stschk.StatusID;
                    }
                    UserDetails stsUE = uds.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (stsUE != null)
                        {
                            Uerstatus = stsUE.Emp_Status;
                            if (Uerstatus != "Active")
                            {
                                if (status != Ustatus)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                            }
                        }
                        else
                        {
                            if (status != Ustatus)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }

                    NewPermit nps = np.GePDetails(pID);

                    // The status update here runs before the comment is inserted, unlike the
                    // return-to-applicant handler. A failure while building the comment therefore
                    // leaves the status already changed to "Forward to DSE".
                    np.Application_No = pID;
                    np.Status = "Forward to DSE";
                    np.UpdateStatus(np);

                    cmt.Emp_Detail_ID = (long)Session["EID"];
                    cmt.Application_No = nps.Application_No;
                    cmt.Transporter_ID = nps.Transporter_ID;
                    cmt.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    cmt.FullName = Session["EFullName"].ToString();

                    // This uses the same three-way designation choice as the other handlers, based
                    // on the shared desg, designation and result fields.
                    desg = Session["Designation"].ToString();
                    NewPermit des = np.GetStatus(pID);
                    if (des != null)
                    {
                        designation = des.Designation;
                    }
                    result = string.Equals(desg, designation);

                    if (result == true)
                    {
                        cmt.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        cmt.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        cmt.Designation = "Acting " + des.Designation;
                    }
                    // The comment uses status id 3, given as ADS and from ALE.
                    cmt.Status = "Forward to DSE";
                    cmt.Status_ID = 3;
                    cmt.Comments_Given = "ADS";
                    cmt.Comments_From = "ALE";
                    cmt.AuditBy = (long)Session["EID"];
                    cmt.InsertComments(cmt);



                    // Status id 4 with Comments_Forward "yes" marks the application as waiting at
                    // DSE.
                    ast.Application_No = (long)pID;
                    ast.Status = "DSE";
                    ast.Status_ID = 4;
                    ast.Comments_From = dnation;
                    ast.Comments_Forward = "yes";
                    ast.AuditBy = (long)Session["EID"];
                    ast.UpdateComments(ast);
                    #region "SMS Section"
                    // SMS failures are swallowed by this inner try, so a gateway error never stops
                    // the redirect below or reaches the outer handler.
                    try
                    {
                        S_SMS smsMd = smss.getSMSText();
                        if (smsMd != null)
                        {

                            // The recipient is the mobile number stored for the DSE role. The
                            // message body is SMS template "4", sent only when ValidateSMSText
                            // accepts that template and the number is not empty.
                            UserDetails umd = uds.GetMobile("DSE");
                            SText sm = smst.GetSMST("4");
                            // If GetMobile returns null, reading Mobile_Number throws, and the
                            // empty catch below swallows it. No text is sent in that case.
                            if (!(string.IsNullOrEmpty(umd.Mobile_Number)) && smst.ValidateSMSText("4"))
                            {
                                string userName = smsMd.UserName;
                                string pwd = Utility.DecodeFrom64(smsMd.PWD);
                                string frmAddress = smsMd.From_Address;
                                
                                string txtBd = "Application No : " + nps.Permit_Application_No + " " + sm.E_Text;
                                string mobileno = umd.Mobile_Number;
                                // Role numbers get "255" in front when they do not already contain
                                // it; no ISD code is consulted here.
                                if (!mobileno.Contains("255"))
                                {
                                    mobileno = "255" + mobileno;
                                }
                                string url = smsMd.Mobile_Service;
                                
                                // The stored password is Base64-decoded by Utility.DecodeFrom64
                                // before being passed with the user name, sender and service URL
                                // to the gateway. The text reads "Application No : " followed by
                                // the permit application number and the template text.
                                SMSGateway.PushSMS(pwd, userName, frmAddress, url, txtBd, mobileno);
                            }
                        }
                    }
                    catch { }

                    #endregion

                    // The redirect sits inside the outer try, so the ThreadAbortException it
                    // raises passes through the catch below.
                    Response.Redirect("Dashboard.aspx");


                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }

            }
        }

        /// <summary>
        /// Returns the application to ALE after validation. It sets the status to "Return to ALE",
        /// records an ADS comment with status id 3 and a status record with id 2, then texts the
        /// ALE officer using template "10".
        /// </summary>
        protected void btnRALE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments cmt = new AddComments();
                    NewPermit np = new NewPermit();
                    ApplicationStatus ast = new ApplicationStatus();
                    UserDetails uds = new UserDetails();
                    string Uerstatus="";
                    long status=0;
                    long Ustatus = int.Parse(Session["Status"].ToString());

                    NewPermit stschk = np.GetStatus(pID);
                    if (stschk != null)
                    {
                        status = stschk.StatusID;
                    }
                    UserDetails stsUE = uds.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (stsUE != null)
                        {
                            Uerstatus = stsUE.Emp_Status;
                            if (Uerstatus != "Active")
                            {
                                if (status != Ustatus)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                            }
                        }
                        else
                        {
                            if (status != Ustatus)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }

                    NewPermit nps = np.GePDetails(pID);
                    // As in the forward handler, the status is changed before the comment is built
                    // and inserted.
                    np.Application_No = pID;
                    np.Status = "Return to ALE";
                    np.UpdateStatus(np);

                    cmt.Emp_Detail_ID = (long)Session["EID"];
                    cmt.Application_No = nps.Application_No;
                    cmt.Transporter_ID = nps.Transporter_ID;
                    cmt.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    cmt.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit des = np.GetStatus(pID);
                    if (des != null)
                    {
                        designation = des.Designation;
                    }
                    result = string.Equals(desg, designation);

                    if (result == true)
                    {
                        cmt.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        cmt.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        cmt.Designation = "Acting " + des.Designation;
                    }

                    cmt.Status = "Retrun to ALE";
                    cmt.Status_ID = 3;
                    cmt.Comments_Given = "ADS";
                    cmt.Comments_From = "ALE";
                    cmt.AuditBy = (long)Session["EID"];
                    cmt.InsertComments(cmt);



                    // Status id 2 with Comments_Return "yes" records the move back to the ALE
                    // stage.
                    ast.Application_No = (long)pID;
                    ast.Status = "ALE";
                    ast.Status_ID = 2;
                    ast.Comments_From = dnation;
                    ast.Comments_Return = "yes";
                    ast.AuditBy = (long)Session["EID"];
                    ast.UpdateComments(ast);
                    #region "SMS Section"
                    try
                    {
                        S_SMS smsMd = smss.getSMSText();
                        if (smsMd != null)
                        {

                            // The recipient is the ALE role's mobile number, with SMS template
                            // "10" validated before sending. The number prefixing and the error
                            // swallowing match the DSE notification.
                            UserDetails umd = uds.GetMobile("ALE");
                            SText sm = smst.GetSMST("10");
                            if (!(string.IsNullOrEmpty(umd.Mobile_Number)) && smst.ValidateSMSText("10"))
                            {
                                string userName = smsMd.UserName;
                                string pwd = Utility.DecodeFrom64(smsMd.PWD);
                                string frmAddress = smsMd.From_Address;

                                string txtBd = "Application No : " + nps.Permit_Application_No + " " + sm.E_Text;
                                string mobileno = umd.Mobile_Number;
                                if (!mobileno.Contains("255"))
                                {
                                    mobileno = "255" + mobileno;
                                }
                                string url = smsMd.Mobile_Service;

                                SMSGateway.PushSMS(pwd, userName, frmAddress, url, txtBd, mobileno);
                            }
                        }
                    }
                    catch { }

                    #endregion
                   

                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application to the applicant from the ADS stage without checking page
        /// validity. It matches the ALC-stage handler except that the details object is saved with
        /// status "Issues", the comment uses status id 3 from ALE, and the applicant also receives
        /// an SMS.
        /// </summary>
        protected void btnADSRT_Click(object sender, EventArgs e)
        {
           
            try
            {
                AddComments cmt = new AddComments();
                NewPermit np = new NewPermit();
                ApplicationStatus ast = new ApplicationStatus();
                UserDetails uds = new UserDetails();
                string Uerstatus="";
                long status=0;
                long Ustatus = int.Parse(Session["Status"].ToString());

                NewPermit stschk = np.GetStatus(pID);
                if (stschk != null)
                {
                    status = stschk.StatusID;
                }
                UserDetails stsUE = uds.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                if (stsUE != null)
                    {
                        Uerstatus = stsUE.Emp_Status;
                        if (Uerstatus != "Active")
                        {
                            if (status != Ustatus)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (status != Ustatus)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

               
                NewPermit nps = np.GePDetails(pID);
                // Setting Status on the fetched details means the first UpdateStatus call writes
                // "Issues". Further down, np overwrites it with "Return to Applicant".
                nps.Status = "Issues";

                cmt.Emp_Detail_ID = (long)Session["EID"];
                cmt.Application_No = nps.Application_No;
                cmt.Transporter_ID = nps.Transporter_ID;
                cmt.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                cmt.FullName = Session["EFullName"].ToString();

                desg = Session["Designation"].ToString();
                NewPermit des = np.GetStatus(pID);
                if (des != null)
                {
                    designation = des.Designation;
                }
                result = string.Equals(desg, designation);

                if (result == true)
                {
                    cmt.Designation = Session["Designation"].ToString();
                }
                else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                {
                    cmt.Designation = Session["Designation"].ToString();
                }
                else
                {
                    cmt.Designation = "Acting " + des.Designation;
                }
                cmt.Status = "Return to Applicant";
                // The comment is stored with status text "Return to Applicant" and status id 3,
                // given as ADS.
                cmt.Status_ID = 3;
                cmt.Comments_Given = "ADS";
                cmt.Comments_From = "ALE";
                cmt.AuditBy = (long)Session["EID"];
                cmt.InsertComments(cmt);


                // The two UpdateStatus calls run in this order, "Issues" first and then "Return to
                // Applicant", so the later call determines the status left on the application.
                np.UpdateStatus(nps);
                
                ast.Application_No = (long)pID;
                ast.Status = "Applicant";
                ast.Status_ID = 0;
                ast.Comments_From = dnation;
                ast.Comments_Return = "yes";
                ast.AuditBy = (long)Session["EID"];
                ast.UpdateComments(ast);
                np.Application_No = pID;
                np.Status = "Return to Applicant";
                np.UpdateStatus(np);
                Registration reg = new Registration();
                // GetRegDetails is keyed by the transporter id from the application details. A
                // null result would make the address lookup throw into the catch, skipping both
                // notifications.
                Registration regd = reg.GetRegDetails(nps.Transporter_ID);
                String to = regd.Email_ID; //To address    
                String from = "noreply@permits.example"; //From address 
                String subject = "Your ePermit application having Issues";
                string Bdy = "Dear " + regd.Contact_Person + ", <br><br>";
                Bdy += AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permits Office";
                String body = Bdy;
                MailMessage mailMsg = new MailMessage(from, to, subject, body);
                mailMsg.IsBodyHtml = true;
                
                SmtpClient smtpClient = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                                   smtpClient.UseDefaultCredentials = false;
                                   smtpClient.Credentials = new System.Net.NetworkCredential("noreply@permits.example", "SMTP_PASSWORD");
                smtpClient.Send(mailMsg);

                #region "SMS Section"

                S_SMS smsMd = smss.getSMSText();
                if (smsMd != null)
                {
                    string userName = smsMd.UserName;
                    string pwd = Utility.DecodeFrom64(smsMd.PWD);
                    string frmAddress = smsMd.From_Address;

                    string txtBd = "Dear " + regd.Contact_Person + "," + System.Environment.NewLine;
                    txtBd += AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) +  System.Environment.NewLine +"Regards," + System.Environment.NewLine + "DSE" + System.Environment.NewLine + "Permits Office";
                    string mobileno = regd.Contact_Per_Home;
                    string ISD_Code = regd.ISD_Code;
                    // This is the same prefix rule as the e-mail path's number: ISD_Code if
                    // present, otherwise "255", applied only when "255" is absent. A number such
                    // as "255712345678" is sent as it stands.
                    if (!mobileno.Contains("255"))
                    {
                        if (!String.IsNullOrEmpty(ISD_Code))
                        {
                            mobileno = ISD_Code + mobileno;
                        }
                        else
                        {
                            mobileno = "255" + mobileno;
                        }
                    }
                    string url = smsMd.Mobile_Service;
                    // Unlike the role notifications, this SMS is not wrapped in its own try. A
                    // gateway failure jumps to the catch below, which still redirects, but only
                    // after the e-mail has already gone out.
                    SMSGateway.PushSMS(pwd, userName, frmAddress, url, txtBd, mobileno);
                }

                #endregion

                // This redirect is reached only after the e-mail and SMS steps complete without an
                // exception.
                Response.Redirect("Dashboard.aspx");

            }
            catch
            {
                Response.Redirect("Dashboard.aspx");
            }
        }
        
        /// <summary>
        /// Opens the permit view for this application. The id is encrypted by
        /// Utility.GetEncryptedData and passed as the pID query value.
        /// </summary>
        protected void btnVPermit_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            np.GetAppNo(pID);
            // The decision uses the page field pID, not anything returned by GetAppNo. When pID is
            // 0 or negative, no redirect happens and the page posts back to itself.
            if (pID > 0)
            {
                Response.Redirect("Permit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
            }
        }

        /// <summary>
        /// Opens the receipt view under the same rule as the permit button: it redirects only for a
        /// positive pID, encrypted into the query string.
        /// </summary>
        protected void btnVReceipt_Click(object sender, EventArgs e)
        {
            NewPermit np = new NewPermit();
            np.GetAppNo(pID);
            if (pID > 0)
            {
                Response.Redirect("Receipt.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
            }
        }

    }
}
