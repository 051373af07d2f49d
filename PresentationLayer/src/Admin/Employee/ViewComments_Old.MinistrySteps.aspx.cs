/*
 * Handles the action buttons of an employee review page for a transporter permit application,
 * where each button moves the application between stages labelled DSE, DPS, PS, DM and Minister.
 * All seven click handlers run the same steps in the same order. They check the employee and
 * application status against the session, read the permit details, write a new permit status text,
 * and insert a comment row signed with a resolved designation. They then update the
 * application-status row, try to send an SMS to the next stage's mobile number, and redirect to
 * Dashboard.aspx. The handlers share the page fields pID, desg, designation, result, dnation, smss
 * and smst, and the session keys Status, EID, EFullName and Designation. They differ only in the
 * literal status texts, IDs, labels, SMS recipient and template key they write.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessLayer.Common;
using System.Net.Mail;
using System.Web.UI.HtmlControls;
using BusinessLayer.BusinessEntities;





namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Return-to-DSE action. The permit status becomes "Return to DSE". The comment row gets
        /// Status_ID 5 with Comments_Given "DPS" and Comments_From "DSE". The application-status
        /// row moves to "DSE" with ID 4 and Comments_Return set. The user returned by
        /// GetMobile("DSE") is texted with template key "12".
        /// </summary>
        protected void btnRDSE_Click(object sender, EventArgs e)
        {
            // Button postbacks run the page validators before the click event, so when any
            // validator fails this handler writes nothing and does not redirect.
            if (Page.IsValid)
            {
                // Any exception from the lookups or writes below lands in the outer catch, which
                // prints its message instead of redirecting. Writes that finished before the
                // failure stay in place, because nothing here rolls them back.
                try
                {
                    #region
                    // These entity objects act both as query gateways and as data carriers.
                    // newPermit, for instance, is used to call GetStatus and GePDetails, then is
                    // filled and passed to its own UpdateStatus.
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    // Emp_Status starts empty and ApplicationStatus at 0. A missing employee
                    // record or a null GetStatus result leaves these defaults in force for the
                    // gate below.
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // Session["Status"] must hold a value whose string form parses as an int; it
                    // is widened to long for comparison with StatusID. A missing key makes
                    // ToString throw, and the outer catch reports it.
                    long _status = int.Parse(Session["Status"].ToString());

                    // pID is a page field naming the application. When GetStatus returns null,
                    // ApplicationStatus stays 0 and matches only a session Status of 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        // StatusID is the value the gate below compares with the session Status.
                        ApplicationStatus = tblStatus.StatusID;

                    }
                    #endregion

                    #region
                    // Gate. The employee record is looked up by the session EID, parsed through
                    // its string form. Only an Emp_Status of exactly "Active" skips the check. For
                    // "InActive", any other text or no record at all, the handler continues only
                    // when the stored StatusID equals the session Status. Example: session Status
                    // 4, stored StatusID 6, Emp_Status "InActive" leads to a redirect with nothing
                    // written.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        // The string comparison is ordinal and case-sensitive, so "active" or
                        // "Active " does not count as active and falls into the status check.
                        if (Emp_Status != "Active")
                        {
                            // The "InActive" branch and the branch for any other value apply the
                            // same test, so both behave alike.
                            if (Emp_Status == "InActive")
                            {

                                // Response.Redirect with one argument ends the request, so none of
                                // the status, comment or SMS steps below run for a mismatched
                                // application.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        // With no assignment record for the EID, the same status match is required
                        // as for a non-active employee.
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion
           
                    // Details are fetched before UpdateStatus, so getPermit holds the application
                    // as it stood before this action. Its Application_No, Transporter_ID and
                    // Permit_Application_No feed the comment row and the SMS text.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    // update status..
                    newPermit.Application_No = pID;
                    // The permit status is written first. The comment insert and the
                    // application-status update follow as separate calls, so their order decides
                    // what remains if a later call throws.
                    newPermit.Status = "Return to DSE";
                    newPermit.UpdateStatus(newPermit);

                    // insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    // The comment is HTML-encoded before storage, so markup typed into txtComments
                    // is kept as text: "<b>ok</b>" becomes "&lt;b&gt;ok&lt;/b&gt;". The true
                    // argument asks the encoder to use named entities.
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    // Session["EFullName"] and Session["Designation"] must both be set. A missing
                    // key makes ToString throw, and the outer catch reports it.
                    addComments.FullName = Session["EFullName"].ToString();
                    // desg and designation are page fields. When GetStatus returns null,
                    // designation keeps whatever value it already held.
                    desg = Session["Designation"].ToString();
                    // This second GetStatus call runs after UpdateStatus, so designation is read
                    // from whatever the store holds once this action's status is written.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    // result keeps the outcome of the comparison as page state; the branch below
                    // recomputes it instead of reading result.
                    result = (string.Equals(desg, designation));
                    // The designation signed on the comment is chosen here. The session
                    // designation is used when it equals the stored one, or when the stored one is
                    // "Approved for Payment" or "Issued Permit". Otherwise the comment is signed
                    // as acting for the stored designation. Example: session "DPS" with stored
                    // "PS" gives "Acting PS"; session "PS" with stored "PS" gives "PS".
                    if (string.Equals(desg, designation))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }


                    // The comment row carries its own status text and Status_ID 5. These literals
                    // are set separately from the permit status string above and from the
                    // application-status ID 4 below, so changing a stage means editing all three.
                    addComments.Status = "Return to DSE";
                    addComments.Status_ID = 5;
                    addComments.Comments_Given = "DPS";
                    addComments.Comments_From = "DSE";
                    // (long)Session["EID"] is an unboxing cast. It succeeds only when the session
                    // holds a boxed long; a boxed int throws InvalidCastException, which the outer
                    // catch reports.
                    addComments.AuditBy = (long)Session["EID"];
                    // InsertComments receives the filled entity itself, the same self-passing
                    // pattern used by UpdateStatus and UpdateComments.
                    addComments.InsertComments(addComments);


                    // (long) on pID is a plain conversion here, unlike the unboxing casts on
                    // session values.
                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "DSE";
                    tblApplicationStatus.Status_ID = 4;
                    // Comments_From takes the page field dnation as it stands at this point;
                    // nothing in this handler assigns it.
                    tblApplicationStatus.Comments_From = dnation;
                    tblApplicationStatus.Comments_Return = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    // The application-status row moves to "DSE" with Status_ID 4. Comments_Return
                    // "yes" marks this as a return action; the forward handlers set
                    // Comments_Forward instead.
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region

                    // Notification is best-effort. Any exception while reading the gateway
                    // settings, recipient or template, or while sending, is swallowed by the empty
                    // catch, so the redirect still follows the database writes.
                    try
                    {
                        // getSMSText on smss returns the gateway settings: user name, stored
                        // password, sender address and service name. A null result means no
                        // message is sent.
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the user GetMobile returns for the "DSE" label. An
                            // empty Mobile_Number skips the send.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("DSE");

                            // Template key "12" is passed to both GetSMST and ValidateSMSText.
                            // Because && short-circuits, ValidateSMSText runs only when a mobile
                            // number is present, and the send needs both conditions to pass.
                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("12");

                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("12"))
                            {

                                string uName = SMSEntity.UserName;
                                // The stored password goes through Utility.DecodeFrom64 before it
                                // reaches the gateway.
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                // The message has the form "Application No : " +
                                // Permit_Application_No + a space + the template text. For
                                // example, P-17 with template text "returned" gives "Application
                                // No : P-17 returned".
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // A number without the 255 prefix gets it prepended, so
                                // "712345678" becomes "255712345678". A number that already starts
                                // with 255 is left unchanged.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                // The arguments go in this order: password, user name, sender,
                                // service, message, phone. All are strings, so a swapped pair
                                // still compiles.
                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }

                    #endregion

                    // Reached only when every write above succeeded; the SMS outcome has no effect
                    // on it.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // The raw exception message is written into the response, and the user stays
                    // on this page instead of being redirected.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Forward-to-DM action, with the same steps as btnRDSE_Click. The permit status becomes
        /// "Forward to DM". The comment gets Status_ID 6 with Comments_Given "PS" and Comments_From
        /// "DPS". The application-status row moves to "DM" with ID 7 and Comments_Forward set. The
        /// SMS goes to the "DM" mobile with template key "7".
        /// </summary>
        protected void btFDM_Click(object sender, EventArgs e)
        {
            // When validation fails, the handler does nothing.
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // Session Status must parse as an int; a missing key throws, and the outer
                    // catch reports it.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null result leaves ApplicationStatus at 0 for the gate.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;

                    }
                    #endregion

                    #region
                    // Same gate as the other handlers: only an exact "Active" skips the StatusID
                    // match against the session Status, and a mismatch redirects before anything
                    // is written.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {

                                // The redirect ends the request here, so nothing below runs.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Read before the status write, so getPermit reflects the application before
                    // forwarding.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The permit status text changes to "Forward to DM"; the comment row below
                    // repeats the same text.
                    newPermit.Status = "Forward to DM";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    // Comment text is HTML-encoded before storage.
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Read after UpdateStatus, so designation reflects the stored state after this
                    // action's write.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // Same designation rule as the other handlers. An equal designation, "Approved
                    // for Payment" or "Issued Permit" keeps the session designation; anything else
                    // signs as "Acting " plus the stored designation.
                    if ((string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    // Comment Status_ID 6 and the PS/DPS labels are shared with btnFM_Click and
                    // btnDRDSE_Click; only the status text differs.
                    addComments.Status = "Forward to DM";
                    addComments.Status_ID = 6;
                    addComments.Comments_Given = "PS";
                    addComments.Comments_From = "DPS";
                    addComments.AuditBy = (long)Session["EID"];
                    // The session EID must be a boxed long for the AuditBy cast above to succeed.
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "DM";
                    // The application moves to "DM" with ID 7, an ID that differs from the
                    // comment's Status_ID 6 set above.
                    tblApplicationStatus.Status_ID = 7;
                    tblApplicationStatus.Comments_From = dnation;
                    // Forward actions set Comments_Forward, while return actions set
                    // Comments_Return.
                    tblApplicationStatus.Comments_Forward = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region
                   

                    // The SMS step is best-effort; its empty catch keeps any failure from stopping
                    // the redirect.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "DM" user's mobile; an empty number skips
                            // sending.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("DM");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("7");

                            // Template key "7" must both exist for GetSMST and pass
                            // ValidateSMSText.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("7"))
                            {

                                string uName = SMSEntity.UserName;
                                // The password is decoded from its stored form before sending.
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // The 255 prefix is added only when missing, so "255712..." stays
                                // as it is.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }
                    

                    #endregion

                    // Redirects only after every write succeeded.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // On failure the message is printed and the user stays on this page.
                    Response.Write(ex.Message);
                }
            }

        }
        /// <summary>
        /// Forward-to-Minister action. The permit status becomes "Forward to Minister". The comment
        /// uses Status_ID 6 with labels "PS"/"DPS", the same as btFDM_Click. The application-status
        /// row moves to "Minister" with ID 8 and Comments_Forward set. The SMS goes to the
        /// "Minister" mobile with template key "8".
        /// </summary>
        protected void btnFM_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // The session Status is parsed for the gate, and a missing key throws.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null status record leaves ApplicationStatus at 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;
                                        
                    }
                    #endregion

                    #region
                    // Gate: non-active or unknown employees may act only when the stored StatusID
                    // equals the session Status.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                              
                                // Mismatch ends the request before any write.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Pre-update details supply the application and transporter IDs and the permit
                    // number for the SMS.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The status text "Forward to Minister" is also written by btnDFM_Click.
                    newPermit.Status = "Forward to Minister";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Queried after the status write, so designation reflects the post-update
                    // record.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // Designation rule: matching or "Approved for Payment"/"Issued Permit" keeps
                    // the session designation; otherwise the comment is signed "Acting " plus the
                    // stored designation.
                    if ( (string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    // The comment repeats the permit status text, with Status_ID 6 and PS/DPS
                    // labels.
                    addComments.Status = "Forward to Minister";
                    addComments.Status_ID = 6;
                    addComments.Comments_Given = "PS";
                    addComments.Comments_From = "DPS";
                    addComments.AuditBy = (long)Session["EID"];
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "Minister";
                    // The application moves to "Minister" with ID 8, the same target btnDFM_Click
                    // writes.
                    tblApplicationStatus.Status_ID = 8;
                    tblApplicationStatus.Comments_From = dnation;
                    tblApplicationStatus.Comments_Forward = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    // Comments_From is taken from dnation and Comments_Forward is "yes" on this
                    // row.
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region
                    
                    // Notification is best-effort, and exceptions are swallowed.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "Minister" mobile; empty skips the send.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("Minister");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("8");

                            // Template key "8" is checked by ValidateSMSText only when a number
                            // exists.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("8"))
                            {

                                string uName = SMSEntity.UserName;
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // The 255 prefix is added to numbers lacking it.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }

                    #endregion

                    // Redirect after a successful update.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Prints the exception message instead of redirecting.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Return-to-DSE action. It writes the same permit status, application-status row ("DSE",
        /// ID 4, Comments_Return) and SMS (DSE mobile, key "12") as btnRDSE_Click. It differs only
        /// in the comment row, which gets Status_ID 6 with labels "PS"/"DPS" instead of 5 with
        /// "DPS"/"DSE".
        /// </summary>
        protected void btnDRDSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // The session Status must parse as an int.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null status record leaves ApplicationStatus at 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;

                    }
                    #endregion

                    #region
                    // Same gate: only "Active" skips the StatusID comparison.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {

                                // Mismatch ends the request before any write.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Details are read before the status changes.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The permit status returns to "Return to DSE".
                    newPermit.Status = "Return to DSE";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Queried after the status write.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // An equal designation, or a stored "Approved for Payment" or "Issued Permit",
                    // keeps the session designation; otherwise "Acting " is prefixed to the stored
                    // one.
                    if ((string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    addComments.Status = "Return to DSE";
                    // Comment Status_ID 6 here versus 5 in btnRDSE_Click is the main difference
                    // between the two return-to-DSE handlers.
                    addComments.Status_ID = 6;
                    addComments.Comments_Given = "PS";
                    addComments.Comments_From = "DPS";
                    addComments.AuditBy = (long)Session["EID"];
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "DSE";
                    // The application returns to "DSE" with ID 4, as in btnRDSE_Click.
                    tblApplicationStatus.Status_ID = 4;
                    tblApplicationStatus.Comments_From = dnation;
                    // Return actions mark Comments_Return rather than Comments_Forward.
                    tblApplicationStatus.Comments_Return = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region


                    // Notification is best-effort, and any failure is ignored.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "DSE" mobile.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("DSE");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("12");

                            // Template key "12", the same as btnRDSE_Click.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("12"))
                            {

                                string uName = SMSEntity.UserName;
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // The 255 prefix is added only when absent.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }

                    #endregion

                    // Redirect follows a successful update.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // The error message is shown on this page.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Forward-to-Minister action. It matches btnFM_Click in permit status, application-status
        /// row ("Minister", ID 8, Comments_Forward) and SMS (Minister mobile, key "8"). The comment
        /// row differs: Status_ID 7 with labels "DM"/"PS".
        /// </summary>
        protected void btnDFM_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // Session Status is parsed for the gate.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null status record leaves ApplicationStatus at 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;
                    }
                    #endregion

                    #region
                    // Same gate as the other handlers.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {                             
                                // Mismatch redirects before any write.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Pre-update permit details.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The same status text as btnFM_Click.
                    newPermit.Status = "Forward to Minister";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Read after UpdateStatus.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // Designation choice follows the same three-way rule as the other handlers.
                    if ((string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    addComments.Status = "Forward to Minister";
                    // Comment Status_ID 7 with DM/PS labels distinguishes this handler from
                    // btnFM_Click.
                    addComments.Status_ID = 7;
                    addComments.Comments_Given = "DM";
                    addComments.Comments_From = "PS";
                    addComments.AuditBy = (long)Session["EID"];
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "Minister";
                    // The application moves to "Minister" with ID 8.
                    tblApplicationStatus.Status_ID = 8;
                    tblApplicationStatus.Comments_From = dnation;
                    tblApplicationStatus.Comments_Forward = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region


                    // The SMS step is best-effort.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "Minister" mobile.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("Minister");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("8");

                            // Template key "8" must validate before sending.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("8"))
                            {

                                string uName = SMSEntity.UserName;
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // Numbers lacking the 255 prefix get it prepended.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }



                   
                    #endregion

                    // Redirect after a successful update.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // The error message is printed instead of redirecting.
                    Response.Write(ex.Message);
                }
            }
        }
        /// <summary>
        /// Return-to-PS action. The permit status becomes "Return to PS". The comment gets
        /// Status_ID 7 with labels "DM"/"PS". The application-status row moves to "PS" with ID 6
        /// and Comments_Return set. The SMS goes to the "PS" mobile with template key "13".
        /// </summary>
        protected void btnRPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // Session Status must parse as an int.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null status record leaves ApplicationStatus at 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;

                    }
                    #endregion

                    #region
                    // Same gate: only "Active" skips the StatusID match.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {

                                // Mismatch ends the request before any write.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Pre-update details feed the comment and SMS.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The status text "Return to PS" is shared with btnMRPS_Click.
                    newPermit.Status = "Return to PS";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Read after the status write.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // Same designation rule; a non-matching stored designation yields "Acting "
                    // plus that designation.
                    if ((string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    addComments.Status = "Return to PS";
                    // Comment Status_ID 7 and DM/PS labels, the same as btnDFM_Click.
                    addComments.Status_ID = 7;
                    addComments.Comments_Given = "DM";
                    addComments.Comments_From = "PS";
                    addComments.AuditBy = (long)Session["EID"];
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "PS";
                    // The application returns to "PS" with ID 6.
                    tblApplicationStatus.Status_ID = 6;
                    tblApplicationStatus.Comments_From = dnation;
                    // Return action, so Comments_Return is "yes".
                    tblApplicationStatus.Comments_Return = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region


                    // Notification is best-effort.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "PS" mobile; an empty number skips the send.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("PS");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("13");

                            // Template key "13" is checked only when a number exists.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("13"))
                            {

                                string uName = SMSEntity.UserName;
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // The 255 prefix is added when missing.
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    // Redirect only after the writes succeed.
                    Response.Redirect("Dashboard.aspx");

                }
                catch (Exception ex)
                {
                    // Shows the exception message instead of redirecting.
                    Response.Write(ex.Message);

                }

            }
        }
        /// <summary>
        /// Return-to-PS action. It matches btnRPS_Click in permit status, application-status row
        /// ("PS", ID 6, Comments_Return) and SMS (PS mobile, key "13"). The comment row differs:
        /// Status_ID 8 with labels "Minister"/"DM".
        /// </summary>
        protected void btnMRPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    #region
                    BusinessLayer.BusinessEntities.Employee.AddComments addComments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    BusinessLayer.BusinessEntities.Transporter.NewPermit newPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    BusinessLayer.BusinessEntities.Admin.ApplicationStatus tblApplicationStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    BusinessLayer.BusinessEntities.Employee.UserDetails tblUserDetail = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    #endregion

                    #region
                    string Emp_Status = "";
                    long ApplicationStatus = 0;
                    // Session Status is parsed for the gate.
                    long _status = int.Parse(Session["Status"].ToString());

                    // A null status record leaves ApplicationStatus at 0.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit tblStatus = newPermit.GetStatus(pID);

                    if (tblStatus != null)
                    {
                        ApplicationStatus = tblStatus.StatusID;
                    }
                    #endregion

                    #region
                    // Same gate: a non-active or unknown employee needs a matching StatusID.
                    BusinessLayer.BusinessEntities.Employee.UserDetails user_detail = tblUserDetail.GetAssignDetails(int.Parse(Session["EID"].ToString()));

                    if (user_detail != null)
                    {

                        Emp_Status = user_detail.Emp_Status;

                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                
                                // Mismatch redirects before any write.
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                            else
                            {
                                if (ApplicationStatus != _status)
                                    Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ApplicationStatus != _status)
                            Response.Redirect("Dashboard.aspx");
                    }
                    #endregion

                    // Details are read before the status changes.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getPermit = newPermit.GePDetails(pID);
                    //update status..
                    newPermit.Application_No = pID;
                    // The same status text as btnRPS_Click.
                    newPermit.Status = "Return to PS";
                    newPermit.UpdateStatus(newPermit);

                    //insert comments..
                    addComments.Emp_Detail_ID = (long)Session["EID"];
                    addComments.Application_No = getPermit.Application_No;
                    addComments.Transporter_ID = getPermit.Transporter_ID;
                    addComments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    addComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Read after UpdateStatus, so designation reflects the new state.
                    BusinessLayer.BusinessEntities.Transporter.NewPermit getStatus = newPermit.GetStatus((long)(pID));
                    if (getStatus != null)
                    {

                        designation = getStatus.Designation;
                    }

                    result = (string.Equals(desg, designation));
                    // Same three-way designation rule as the other handlers.
                    if ((string.Equals(desg, designation)))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else if ((designation == "Approved for Payment") || (designation == "Issued Permit"))
                    {
                        addComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        addComments.Designation = "Acting " + (getStatus.Designation);
                    }



                    addComments.Status = "Return to PS";
                    // Comment Status_ID 8 with Minister/DM labels is the only difference from
                    // btnRPS_Click.
                    addComments.Status_ID = 8;
                    addComments.Comments_Given = "Minister";
                    addComments.Comments_From = "DM";
                    addComments.AuditBy = (long)Session["EID"];
                    addComments.InsertComments(addComments);


                    tblApplicationStatus.Application_No = (long)(pID);
                    tblApplicationStatus.Status = "PS";
                    // The application returns to "PS" with ID 6.
                    tblApplicationStatus.Status_ID = 6;
                    tblApplicationStatus.Comments_From = dnation;
                    tblApplicationStatus.Comments_Return = "yes";
                    tblApplicationStatus.AuditBy = (long)Session["EID"];
                    tblApplicationStatus.UpdateComments(tblApplicationStatus);
                    #region


                    // The SMS step is best-effort, and any failure is swallowed.
                    try
                    {
                        BusinessLayer.BusinessEntities.Admin.S_SMS SMSEntity = smss.getSMSText();

                        if (SMSEntity != null)
                        {

                            // The recipient is the "PS" mobile.
                            BusinessLayer.BusinessEntities.Employee.UserDetails user_Mobile = tblUserDetail.GetMobile("PS");

                            BusinessLayer.BusinessEntities.Admin.SText SmsText = smst.GetSMST("13");

                            // Template key "13" must validate before sending.
                            if (!string.IsNullOrEmpty(user_Mobile.Mobile_Number) && smst.ValidateSMSText("13"))
                            {

                                string uName = SMSEntity.UserName;
                                string pwd = BusinessLayer.Common.Utility.DecodeFrom64(SMSEntity.PWD);
                                string from = SMSEntity.From_Address;
                                string message = "Application No : " + (getPermit.Permit_Application_No) + " " + SmsText.E_Text;
                                string toPhone = user_Mobile.Mobile_Number;
                                // Numbers get the 255 prefix if absent, e.g. "712345678" becomes
                                // "255712345678".
                                if (!toPhone.StartsWith("255"))
                                {
                                    toPhone = "255" + toPhone;
                                }

                                string serviceProvider = SMSEntity.Mobile_Service;

                                BusinessLayer.BusinessEntities.Admin.SMSGateway.PushSMS(pwd, uName, from, serviceProvider, message, toPhone);

                            }
                        }
                    }
                    catch
                    {
                    }

                    #endregion
                    // Redirect after all writes succeed.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Prints the exception message and stays on the page.
                    Response.Write(ex.Message);
                }
            }
        }
    }
}
