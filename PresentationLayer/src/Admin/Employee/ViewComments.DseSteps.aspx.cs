/*
 * Handles the action buttons on a permit application's comments page: forward to DPS or PS, return
 * to ADS, SE or the applicant, and a forward to PS recorded as given by "DPS". Every handler
 * follows the same path. It checks page validity and guards access against the application's
 * current status ID. It then writes the new permit status, inserts an HTML-encoded comment record
 * and updates the application's routing status. Finally it notifies the next holder by SMS and
 * redirects. The handlers share the class fields pID, desg, designation, result, dnation, f_Path
 * and the smss, smst and emt lookups, and each click overwrites desg, designation and result. The
 * return-to-applicant handler also stores an optional uploaded document, then emails and texts the
 * transporter.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net;
using System.Net.Mail;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using AntiXss = System.Web.Security.AntiXss;
namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : Page
    {
        /// <summary>
        /// Moves application pID to "Forward to DPS". After the access guard it writes the permit
        /// status, records the typed comment, and sets the routing status to "DPS" with
        /// Comments_Forward "yes". It then texts the DPS mobile number and returns to
        /// Dashboard.aspx. The writes are separate calls, so if a later one throws, the earlier
        /// ones are not reversed here.
        /// </summary>
        protected void btnFDPS_Click(object sender, EventArgs e)
        {
            // When a validator fails, nothing is looked up or written and the page re-renders.
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    // SessnStatus comes from Session["Status"]. int.Parse throws when that entry
                    // is missing or not numeric, and the catch at the end of this handler shows
                    // the message.
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    // AssgnStatus stays 0 when GetStatus finds nothing for pID, so any nonzero
                    // session status then fails the guard below.
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    // The branches below reduce to one rule. An employee whose Emp_Status is
                    // exactly "Active" skips the check. Anyone else, whether "InActive", any other
                    // value, or no record at all, goes to Dashboard.aspx unless the application's
                    // status ID equals the session one. Example: session status 4 with the
                    // application at 5 redirects; at 4 it proceeds.
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                // Response.Redirect(string) ends the response by aborting the
                                // request thread, so none of the writes below run for a redirected
                                // user.
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    // Details are loaded before the status update. Application_No, Transporter_ID
                    // and Permit_Application_No used later, including in the SMS, come from this
                    // object.
                    NewPermit detail = nPermit.GePDetails(pID);
                    // nPermit serves as both lookup object and update payload; only Application_No
                    // and Status are set before UpdateStatus.
                    nPermit.Application_No = pID;
                    nPermit.Status = "Forward to DPS";
                    nPermit.UpdateStatus(nPermit);
                    // The (long) cast unboxes Session["EID"], so the session must hold a boxed
                    // long. A boxed int would throw InvalidCastException even though the int.Parse
                    // above accepts it.
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    // HtmlEncode with useNamedEntities set to true stores the comment already
                    // encoded. For example, "a<b" is stored as "a&lt;b".
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    // desg, designation and result are class fields. designation keeps whatever
                    // value it already held when GetStatus returns null.
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    // The signing designation compares the session designation with the one
                    // assigned to the application. If they are equal, or the assigned one is
                    // "Approved for Payment" or "Issued Permit", the session value is used.
                    // Otherwise the comment is signed as acting for the assigned one. Example:
                    // session "DSE" and assigned "DPS" give "Acting DPS".
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    // The comment's Status text matches the permit status written above, so both
                    // records carry the same label for this action.
                    acomments.Status = "Forward to DPS";
                    acomments.Status_ID = 4;
                    // Comments_Given and Comments_From are fixed role labels stored with the
                    // comment record, unlike the routing record's Comments_From below.
                    acomments.Comments_Given = "DSE";
                    acomments.Comments_From = "ADS";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    // The routing record gets label "DPS" with Status_ID 5 and Comments_Forward
                    // "yes". The return handlers set Comments_Return instead.
                    aStatus.Application_No = (long)pID;
                    aStatus.Status = "DPS"; aStatus.Status_ID = 5;
                    // Comments_From here takes the class field dnation rather than a fixed label.
                    aStatus.Comments_From = dnation; aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);

                    #region Sms for DPS
                    // The SMS step has its own empty catch. A gateway, lookup or template failure
                    // therefore never blocks the redirect and leaves the saved status changes in
                    // place.
                    try
                    {
                        // No SMS is attempted when getSMSText returns no gateway settings.
                        S_SMS ssms = smss.getSMSText();
                        if (ssms != null)
                        {
                            UserDetails det = uDetails.GetMobile("DPS");
                            // Template "5" supplies the text. ValidateSMSText("5") must also pass,
                            // and the DPS holder must have a non-empty mobile number.
                            SText edet = smst.GetSMST("5");
                            if (!string.IsNullOrEmpty(det.Mobile_Number) && smst.ValidateSMSText("5"))
                            {
                                // The stored PWD value goes through Utility.DecodeFrom64 before it
                                // is handed to the gateway.
                                string uName = ssms.UserName; string pwd = Utility.DecodeFrom64(ssms.PWD);
                                // The message reads "Application No : ", then the permit
                                // application number, a space and the template text.
                                string fadd = ssms.From_Address; string sms = "Application No : " + detail.Permit_Application_No + " " + edet.E_Text;
                                // "255" is prefixed only when the number contains "255" nowhere,
                                // not just at the start. For example, "712000000" becomes
                                // "255712000000", while "2557120000" is sent unchanged.
                                string tonum = det.Mobile_Number; if (!tonum.Contains("255")) { tonum = "255" + tonum; }
                                string turl = ssms.Mobile_Service;
                                SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                            }
                        }
                    }
                    catch { }
                    #endregion

                    // Reached after the SMS step finishes, fails or is skipped.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Failures in the guard, lookups or writes are shown as the bare exception
                    // message instead of a redirect.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as btnFDPS_Click, but toward PS. The permit and comment status is "Forward to
        /// PS", the routing label is "PS" with Status_ID 6, and the PS mobile number receives
        /// template "6".
        /// </summary>
        protected void btnFPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    // The same zero default applies: no status record means AssgnStatus 0.
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        // The check is an exact, case-sensitive string comparison, so "active" in
                        // lower case is treated as not active.
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    // Loaded before UpdateStatus, so the SMS uses the permit number as read here.
                    NewPermit detail = nPermit.GePDetails(pID);
                    nPermit.Application_No = pID;
                    nPermit.Status = "Forward to PS";
                    nPermit.UpdateStatus(nPermit);
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    // string.Equals is ordinal and case-sensitive, so "dse" and "DSE" count as
                    // different and lead to the "Acting" form unless one of the two listed
                    // statuses applies.
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    acomments.Status = "Forward to PS";
                    acomments.Status_ID = 4;
                    acomments.Comments_Given = "DSE";
                    acomments.Comments_From = "ADS";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    aStatus.Application_No = (long)pID;
                    // Label "PS" and Status_ID 6 are set together and should be changed as a pair.
                    aStatus.Status = "PS"; aStatus.Status_ID = 6;
                    aStatus.Comments_From = dnation; aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);

                    #region Sms for PS
                    try
                    {
                        S_SMS ssms = smss.getSMSText();
                        if (ssms != null)
                        {
                            // The recipient is looked up by the fixed role name "PS".
                            UserDetails det = uDetails.GetMobile("PS");
                            SText edet = smst.GetSMST("6");
                            if (!string.IsNullOrEmpty(det.Mobile_Number) && smst.ValidateSMSText("6"))
                            {
                                string uName = ssms.UserName; string pwd = Utility.DecodeFrom64(ssms.PWD);
                                string fadd = ssms.From_Address; string sms = "Application No : " + detail.Permit_Application_No + " " + edet.E_Text;
                                string tonum = det.Mobile_Number; if (!tonum.Contains("255")) { tonum = "255" + tonum; }
                                string turl = ssms.Mobile_Service;
                                SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                            }
                        }
                    }
                    catch { }
                    #endregion

                    // Dashboard.aspx is the landing page for this action; the DPS-step variant
                    // further down lands on Inbox.aspx instead.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // The message is written into the current page output; status writes already
                    // made stay.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application to ADS. The permit and comment status is "Return to ADS", the
        /// routing label is "ADS" with Status_ID 3, and Comments_Return is "yes" instead of
        /// Comments_Forward. The ADS holder is texted with template "11".
        /// </summary>
        protected void btnRADS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                // Same guard: for a non-"Active" employee, a status mismatch ends
                                // the request here.
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    NewPermit detail = nPermit.GePDetails(pID);
                    nPermit.Application_No = pID;
                    // The permit status is written before the comment insert, so a failing insert
                    // leaves the status already changed.
                    nPermit.Status = "Return to ADS";
                    nPermit.UpdateStatus(nPermit);
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    acomments.Status = "Return to ADS";
                    acomments.Status_ID = 4;
                    acomments.Comments_Given = "DSE";
                    // The comment record names "ADS" as its Comments_From, while the routing
                    // record below uses dnation.
                    acomments.Comments_From = "ADS";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    aStatus.Application_No = (long)pID;
                    aStatus.Status = "ADS"; aStatus.Status_ID = 3;
                    // Only Comments_Return is set on this object; Comments_Forward keeps its
                    // default.
                    aStatus.Comments_From = dnation; aStatus.Comments_Return = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);

                    #region Sms for ADS
                    try
                    {
                        S_SMS ssms = smss.getSMSText();
                        if (ssms != null)
                        {
                            UserDetails det = uDetails.GetMobile("ADS");
                            // Template "11" is also used by the SE return below.
                            SText edet = smst.GetSMST("11");
                            if (!string.IsNullOrEmpty(det.Mobile_Number) && smst.ValidateSMSText("11"))
                            {
                                string uName = ssms.UserName; string pwd = Utility.DecodeFrom64(ssms.PWD);
                                string fadd = ssms.From_Address; string sms = "Application No : " + detail.Permit_Application_No + " " + edet.E_Text;
                                string tonum = det.Mobile_Number; if (!tonum.Contains("255")) { tonum = "255" + tonum; }
                                string turl = ssms.Mobile_Service;
                                SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                            }
                        }
                    }
                    catch { }
                    #endregion

                    // The redirect is reached whether or not the text was sent.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application to SE. The permit and comment status is "Return to SE", the
        /// comment's Comments_From is "SE", and the routing label is "Senior Engineer" with
        /// Status_ID 11. Unlike the other handlers, the SMS recipient is found by the designation
        /// assigned to the application, not by a fixed role name.
        /// </summary>
        protected void btnRSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    NewPermit detail = nPermit.GePDetails(pID);
                    nPermit.Application_No = pID;
                    // Written first, as in the other handlers; the later steps depend on pID only,
                    // not on this result.
                    nPermit.Status = "Return to SE";
                    nPermit.UpdateStatus(nPermit);
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    // NewDesg read here is reused by the SMS lookup below.
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    acomments.Status = "Return to SE";
                    acomments.Status_ID = 4;
                    acomments.Comments_Given = "DSE";
                    // This is the only handler here where the comment's Comments_From is "SE".
                    acomments.Comments_From = "SE";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    aStatus.Application_No = (long)pID;
                    // The label "Senior Engineer" is spelled out, unlike the short role names used
                    // by the other handlers.
                    aStatus.Status = "Senior Engineer"; aStatus.Status_ID = 11;
                    aStatus.Comments_From = dnation; aStatus.Comments_Return = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);

                    #region Sms for SE
                    try
                    {
                        S_SMS ssms = smss.getSMSText();
                        if (ssms != null)
                        {
                            // Looked up by NewDesg.Designation, read above. If NewDesg was null
                            // this throws, and the empty catch skips the SMS while the redirect
                            // still happens.
                            UserDetails det = uDetails.GetMobile(NewDesg.Designation);
                            // Template "11" is the same text used for the ADS return.
                            SText edet = smst.GetSMST("11");
                            if (!string.IsNullOrEmpty(det.Mobile_Number) && smst.ValidateSMSText("11"))
                            {
                                string uName = ssms.UserName; string pwd = Utility.DecodeFrom64(ssms.PWD);
                                string fadd = ssms.From_Address; string sms = "Application No : " + detail.Permit_Application_No + " " + edet.E_Text;
                                string tonum = det.Mobile_Number; if (!tonum.Contains("255")) { tonum = "255" + tonum; }
                                string turl = ssms.Mobile_Service;
                                SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                            }
                        }
                    }
                    catch { }
                    #endregion

                    // Ends the request after the optional text.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application to the applicant. It records the comment, writes two permit
        /// statuses in order and sets routing to "Applicant" with Status_ID 0. It then optionally
        /// saves an uploaded document and emails and texts the transporter. Unlike the other
        /// handlers, any exception redirects to Dashboard.aspx without a message. The mail and SMS
        /// steps have no separate catch, so a failed email also skips the SMS.
        /// </summary>
        protected void btnDSERT_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    // This instance only serves to fetch the stored SMTP settings further down.
                    S_SMTP sStatus = new BusinessLayer.BusinessEntities.Admin.S_SMTP();
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    NewPermit detail = nPermit.GePDetails(pID);
                    // "Issues" is set on the loaded details object and written after the comment
                    // insert. The "Return to Applicant" write on nPermit follows the routing
                    // update.
                    detail.Status = "Issues";
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    acomments.Status = "Return to Applicant";
                    // The comment keeps Status_ID 4 even though its status text differs from the
                    // forward actions.
                    acomments.Status_ID = 4;
                    acomments.Comments_Given = "DSE";
                    acomments.Comments_From = "ADS";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    // This first status write sends the whole loaded details object, not only
                    // Application_No and Status.
                    nPermit.UpdateStatus(detail);
                    aStatus.Application_No = (long)pID;
                    // Status_ID 0 pairs with the "Applicant" label for this return.
                    aStatus.Status = "Applicant"; aStatus.Status_ID = 0;
                    aStatus.Comments_From = dnation; aStatus.Comments_Return = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);
                    // The second status write reuses nPermit with the final label "Return to
                    // Applicant".
                    nPermit.Application_No = pID;
                    nPermit.Status = "Return to Applicant";
                    nPermit.UpdateStatus(nPermit);
                    string FileName;
                    // The upload is optional; with no posted file, no document fields are updated.
                    if (fuTrans.HasFile)
                    {
                        // Path.GetFileName keeps only the client file's name, and the permit
                        // number is prefixed. For example, permit "P12" and upload
                        // "C:\docs\note.pdf" save as "P12_note.pdf" under f_Path +
                        // "/Transporter/". A later upload with the same name replaces that file.
                        FileName = Path.GetFileName(fuTrans.FileName);
                        fuTrans.SaveAs(f_Path + "/Transporter/" + detail.Permit_Application_No + "_" + FileName);
                        // Content type, stored name and the uploader's session designation are
                        // saved together by UpdateTransDoc.
                        nPermit.Desig_CT = fuTrans.PostedFile.ContentType;
                        nPermit.Desig_FileName = detail.Permit_Application_No + "_" + FileName;
                        nPermit.Desig_Status = Session["Designation"].ToString();
                        nPermit.UpdateTransDoc(nPermit);
                    }
                    Registration reg = new BusinessLayer.BusinessEntities.Transporter.Registration();
                    // The transporter's registration gives the email address, contact name,
                    // Contact_Per_Home number and ISD_Code used below.
                    Registration reDetail = reg.GetRegDetails(detail.Transporter_ID);
                    string mailFrom = "";
                    SmtpClient smtp = new SmtpClient(); int SMTP_Port = 0;
                    MailMessage mail = new MailMessage();
                    string EmpPassword = "";
                    string mailTo = reDetail.Email_ID;
                    string mailSubject = "Application No : " + detail.Permit_Application_No;
                    string mailBody = "Dear " + reDetail.Contact_Person + ", <br><br>";
                    mailBody = mailBody + AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />Permits Office";
                    // The text of email template "3" is what MailMessage receives as its body
                    // below. It stays empty when the template is missing.
                    SText etext = emt.GetEmail("3");
                    if (etext != null)
                    {
                        EmpPassword = etext.E_Text;
                    }
                    // Stored SMTP settings take priority: port, sender, host, SSL flag and
                    // credentials all come from getSMTPText. int.Parse and Convert.ToBoolean throw
                    // on malformed values, which ends in the redirect catch.
                    S_SMTP sm = sStatus.getSMTPText();
                    if (sm != null)
                    {
                        SMTP_Port = int.Parse(sm.SMTP_Port);
                        mailFrom = sm.From_Address;
                        mail = new MailMessage(mailFrom, mailTo, mailSubject, EmpPassword);
                        smtp = new SmtpClient(sm.SMTP_Address, SMTP_Port);
                        smtp.UseDefaultCredentials = false;
                        smtp.EnableSsl = Convert.ToBoolean(sm.SSL_Enable);
                        // The stored SMTP password goes through Utility.DecodeFrom64 before it is
                        // placed in the credential.
                        smtp.Credentials = new NetworkCredential(sm.SMTP_UName, Utility.DecodeFrom64(sm.SMTP_Password));
                    }
                    else
                    {
                        // Without stored settings, a fixed sender and credentials are used against
                        // the host named in AppSettings["SmtpServer"] on port 587, and EnableSsl
                        // is not set.
                        mailFrom = "permits@mail.example";
                        mail = new MailMessage(mailFrom, mailTo, mailSubject, EmpPassword);
                        smtp = new SmtpClient(System.Web.Configuration.WebConfigurationManager.AppSettings["SmtpServer"], 587);
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new NetworkCredential("permits@mail.example", "<SMTP_PASSWORD>");
                    }
                    // IsBodyHtml makes the template text render as HTML in the mail client.
                    mail.IsBodyHtml = true;
                    // Send is synchronous. A failure jumps to the catch, so the transporter SMS
                    // below is not sent.
                    smtp.Send(mail);

                    #region Send SMS to Transporter

                    // This SMS goes to the transporter rather than to staff, using template "16",
                    // which must pass ValidateSMSText.
                    S_SMS ssmsGate = smss.getSMSText();
                    if (ssmsGate != null)
                    {                        
                        SText stext = smst.GetSMST("16");
                        if (smst.ValidateSMSText("16"))
                        {
                            string uName = ssmsGate.UserName; string pwd = Utility.DecodeFrom64(ssmsGate.PWD);
                            string fadd = ssmsGate.From_Address; string sms = "Application No : " + detail.Permit_Application_No + " " + stext.E_Text;
                            // The number comes from Contact_Per_Home in the registration, not from
                            // a staff lookup.
                            string tonum = reDetail.Contact_Per_Home;
                            string ISDCode = reDetail.ISD_Code;
                            // When the number lacks "255" anywhere, the registration's ISD_Code is
                            // prefixed if set, and "255" otherwise. For example, "712000000" with
                            // ISD_Code "44" becomes "44712000000", and with no code
                            // "255712000000".
                            if (!tonum.Contains("255"))
                            {
                                if (!string.IsNullOrEmpty(ISDCode))
                                {
                                    tonum = ISDCode + tonum;
                                }
                                else
                                {
                                    tonum = "255" + tonum;
                                }
                            }
                            string turl = ssmsGate.Mobile_Service;
                            SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                        }
                    }

                    #endregion

                    // Reached only when the mail and SMS steps did not throw.
                    Response.Redirect("Dashboard.aspx");
                }
                catch
                {
                    // Any failure, such as a malformed SMTP port, a failed send or a missing
                    // registration, lands here. The user goes to Dashboard.aspx without a message,
                    // and status writes made before the failure stay.
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }

        /// <summary>
        /// Forwards to PS from the DPS step. The flow is the same as btnFPS_Click, but the comment
        /// carries Status_ID 5, Comments_Given "DPS" and Comments_From "DSE", and the user lands on
        /// Inbox.aspx.
        /// </summary>
        protected void btnDPSFPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments acomments = new BusinessLayer.BusinessEntities.Employee.AddComments();
                    NewPermit nPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
                    ApplicationStatus aStatus = new BusinessLayer.BusinessEntities.Admin.ApplicationStatus();
                    UserDetails uDetails = new BusinessLayer.BusinessEntities.Employee.UserDetails();
                    string Emp_Status = ""; long AssgnStatus = 0; long SessnStatus = int.Parse(Session["Status"].ToString());
                    NewPermit NStatus = nPermit.GetStatus(pID);
                    if (NStatus != null)
                    { AssgnStatus = NStatus.StatusID; }
                    UserDetails EmpStatus = uDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (EmpStatus != null)
                    {
                        Emp_Status = EmpStatus.Emp_Status;
                        if (Emp_Status != "Active")
                        {
                            if (Emp_Status == "InActive")
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                            else
                            {
                                if (AssgnStatus != SessnStatus)
                                { Response.Redirect("Dashboard.aspx"); }
                            }
                        }
                    }
                    else
                    { if (AssgnStatus != SessnStatus) { Response.Redirect("Dashboard.aspx"); } }
                    NewPermit detail = nPermit.GePDetails(pID);
                    nPermit.Application_No = pID;
                    // The permit status label is the same "Forward to PS" as btnFPS_Click, so the
                    // two actions differ only in the comment fields and landing page.
                    nPermit.Status = "Forward to PS";
                    nPermit.UpdateStatus(nPermit);
                    acomments.Emp_Detail_ID = (long)Session["EID"];
                    acomments.Application_No = detail.Application_No;
                    acomments.Transporter_ID = detail.Transporter_ID;
                    acomments.Comments = AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    acomments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit NewDesg = nPermit.GetStatus(pID);
                    if (NewDesg != null)
                    { designation = NewDesg.Designation; }
                    result = string.Equals(desg, designation);
                    if (result)
                    { acomments.Designation = Session["Designation"].ToString(); }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        { acomments.Designation = Session["Designation"].ToString(); }
                        else { acomments.Designation = "Acting " + NewDesg.Designation; }
                    }
                    acomments.Status = "Forward to PS";
                    // Status_ID 5 on the comment distinguishes this action from the DSE-step
                    // forward, which records 4.
                    acomments.Status_ID = 5;
                    acomments.Comments_Given = "DPS";
                    acomments.Comments_From = "DSE";
                    acomments.AuditBy = (long)Session["EID"];
                    acomments.InsertComments(acomments);
                    aStatus.Application_No = (long)pID;
                    // Routing matches btnFPS_Click: label "PS", Status_ID 6, Comments_Forward
                    // "yes".
                    aStatus.Status = "PS"; aStatus.Status_ID = 6;
                    aStatus.Comments_From = dnation; aStatus.Comments_Forward = "yes";
                    aStatus.AuditBy = (long)Session["EID"];
                    aStatus.UpdateComments(aStatus);

                    #region Sms for PS
                    try
                    {
                        S_SMS ssms = smss.getSMSText();
                        if (ssms != null)
                        {

                            // The PS holder is texted with template "6", as in btnFPS_Click.
                            UserDetails det = uDetails.GetMobile("PS");
                            SText edet = smst.GetSMST("6");

                            if (!string.IsNullOrEmpty(det.Mobile_Number) && smst.ValidateSMSText("6"))
                            {
                                string uName = ssms.UserName;
                                string pwd = Utility.DecodeFrom64(ssms.PWD);
                                string fadd = ssms.From_Address;
                                string sms = "Application No : " + detail.Permit_Application_No + " " + edet.E_Text;
                                string tonum = det.Mobile_Number;
                                // The same rule applies: a number containing "255" anywhere is
                                // sent as is.
                                if (!tonum.Contains("255"))
                                {
                                    tonum = "255" + tonum;
                                }
                                string turl = ssms.Mobile_Service;
                                SMSGateway.PushSMS(pwd, uName, fadd, turl, sms, tonum);
                            }
                        }
                    }
                    catch { }
                    #endregion
                    // Unlike the other handlers, this one lands on Inbox.aspx.
                    Response.Redirect("Inbox.aspx");
                }
                catch (Exception ex)
                {
                    // Failures are shown as the exception message, as in the other handlers except
                    // the applicant return.
                    Response.Write(ex.Message);
                }
            }
        }
    }
}
