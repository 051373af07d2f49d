/*
 * Moves one permit application, identified by the page field pID, to a new step when one of seven
 * buttons is clicked. Each handler runs the same sequence: it checks page validation, then
 * compares Session["Status"] with the application's stored StatusID, then writes the new status
 * text (UpdateStatus), a comment row (InsertComments) and an application-status row
 * (UpdateComments). After that it sends an SMS to the next role in a block whose errors are
 * swallowed, and redirects to Dashboard.aspx. The handlers share the page fields desg,
 * designation, result and dnation and the session keys EID, EFullName, Designation and Status.
 * They differ only in the literal status texts, Status_ID numbers, role names and SMS template
 * codes they pass.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Web.Mail;
using System.Web.Security;
using System.Web.Security.AntiXss;
using BusinessLayer.Common;
using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;



namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// Returns the application with status text "Return to DSE". The comment row gets Status_ID
        /// 5, Comments_Given "DPS" and Comments_From "DSE". The application-status row gets Status
        /// "DSE", Status_ID 4 and Comments_Return "yes". The SMS goes to the "DSE" mobile using
        /// template "12". The later handlers repeat this layout with other literals.
        /// </summary>
        protected void btnRDSE_Click(object sender, EventArgs e)
        {
            // When any validator on the page failed, the click does nothing and the page renders
            // again.
            if (this.IsValid)
            {
                try
                {

                    #region Return to DSE

                    // New business objects are created for each click; objpermitapplication serves
                    // both as a lookup helper and as the record later passed to UpdateStatus.
                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The session Status number is widened to long and compared below with the
                    // application's current StatusID. If the key is missing, ToString throws a
                    // NullReferenceException; if the text is not numeric, int.Parse throws a
                    // FormatException. Either one is caught by the outer catch, and its message is
                    // written to the page.
                    long status = int.Parse(Session["Status"].ToString());
                    // ss stays 0 when GetStatus finds no row, so such an application fails the
                    // comparison unless the session Status is also 0.
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    // EID is read here as int.Parse of its text, but later unboxed with (long), so
                    // the session value must be a boxed long that also fits in int.
                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        // Active accounts skip the step comparison entirely. InActive accounts,
                        // any other Emp_Status, and users with no assignment row are redirected
                        // when ss differs from the session Status. Example: session Status 4,
                        // stored StatusID 6 and Emp_Status "InActive" give a redirect; the same
                        // numbers with "Active" continue.
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            if (ss != status)
                            {
                                // Response.Redirect with a single argument ends the request, so
                                // none of the writes below happen for a mismatched step.
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        // With no assignment row for this EID, the same step comparison applies as
                        // for an inactive account.
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // objMail is read before the status changes. It supplies Application_No,
                    // Transporter_ID and Permit_Application_No for the comment and the SMS. A null
                    // result throws at its first use below, which comes after UpdateStatus has
                    // already run.
                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    // The same NewPermit instance used for lookups is filled in as the update
                    // record; only Application_No and Status are set.
                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Return to DSE";
                    // The status text is written first; the comment row and the status row are
                    // separate calls, so a failure in either one leaves this status in place.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    // The (long) unbox throws an InvalidCastException if the session holds EID as
                    // any type other than long.
                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    // The typed comment is HTML-encoded with named entities before it is stored,
                    // so an input of a<b is saved as a&lt;b.
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();

                    // desg and designation are page fields. When GetStatus returns null,
                    // designation keeps whatever value it already held.
                    desg = Session["Designation"].ToString();
                    // pID is passed through an int cast here, so the id must lie within int range
                    // for this lookup to match the GetStatus call above.
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // The user's own session designation is kept when it equals the designation
                    // stored for the application, or when the stored one is "Approved for Payment"
                    // or "Issued Permit". Otherwise the comment is signed as acting for the stored
                    // role. Example: session "DSE" and stored "PS" give "Acting PS". String.Equals
                    // is ordinal and case-sensitive, so "dse" against "DSE" takes the acting
                    // branch.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        // This reads dd directly. When GetStatus returned null, the
                        // NullReferenceException goes to the outer catch after UpdateStatus has
                        // already been written.
                        objComments.Designation = "Acting " + dd.Designation;

                    }

                    objComments.Status = "Return to DSE";

                    // The comment's Status_ID is a fixed number chosen by each handler, here 5. It
                    // is separate from the Status_ID written to the application-status row below.
                    objComments.Status_ID = 5;
                    objComments.Comments_Given = "DPS";
                    objComments.Comments_From = "DSE";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    // This row records the step the application moves to, here DSE with Status_ID
                    // 4, and flags it as a return. Comments_From comes from the page field
                    // dnation, which none of these handlers assign.
                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "DSE";
                    objApplicationStatus.Status_ID = 4;
                    objApplicationStatus.Comments_From = dnation;
                    objApplicationStatus.Comments_Return = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);

                    #endregion

                    #region SMS

                    // This block has its own empty catch, so any failure while sending is dropped
                    // and the redirect below still runs.
                    try
                    {
                        // smss.getSMSText supplies the gateway account; a null result skips the
                        // message without any notice.
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // ud is used without a null check. A null from GetMobile throws into
                            // the empty catch, and no SMS is sent.
                            UserDetails ud = objd.GetMobile("DSE");
                            SText smsText = smst.GetSMST("12");
                            // The message is sent only when the DSE mobile number is non-empty and
                            // template "12" passes ValidateSMSText. smsText is fetched before that
                            // check.
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("12"))
                            {
                                string username = sS_SMS.UserName;
                                // The stored PWD goes through Utility.DecodeFrom64 just before the
                                // gateway call.
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                // Message layout: "Application No : " + permit application number
                                // + space + template text. Example: number 1024 with text T gives
                                // "Application No : 1024 T".
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                // 255 is prepended only when the number contains "255" nowhere,
                                // not just at its start. So 712345678 becomes 255712345678, while
                                // 712553000 is sent as it is.
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                // PushSMS takes the password first and the username second.
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }
                    #endregion

                    // Reached once all three writes have succeeded; an SMS failure does not block
                    // it.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Any failure before the redirect only shows the exception text on the page.
                    // Writes made before the failure are not undone.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Forwards the application with status text "Forward to DM". The comment row gets
        /// Status_ID 6, Comments_Given "PS" and Comments_From "DPS". The status row gets Status
        /// "DM", Status_ID 7 and Comments_Forward "yes". The SMS goes to the "DM" mobile using
        /// template "7". The guard, designation and SMS steps follow btnRDSE_Click.
        /// </summary>
        protected void btFDM_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Forward to DM

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The same step comparison applies: an inactive or unassigned user whose
                    // session Status differs from the stored StatusID never reaches the forward
                    // writes.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        // The empty Active branch lets an active account forward regardless of the
                        // application's current StatusID.
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // Loaded before UpdateStatus, so the SMS text uses the permit number as stored
                    // before this step.
                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Forward to DM";
                    // The stored status reads "Forward to DM" from this point on, even if
                    // InsertComments or UpdateComments then fails.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // The same designation rule as in btnRDSE_Click applies. Example: stored
                    // designation "Issued Permit" keeps the session designation unchanged rather
                    // than giving "Acting Issued Permit".
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }

                    objComments.Status = "Forward to DM";
                    // Status_ID 6 on the comment differs from Status_ID 7 on the status row below;
                    // the two rows carry independent numbers.
                    objComments.Status_ID = 6;
                    objComments.Comments_Given = "PS";
                    objComments.Comments_From = "DPS";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "DM";
                    objApplicationStatus.Status_ID = 7;
                    objApplicationStatus.Comments_From = dnation;
                    // Comments_Forward, not Comments_Return, is set to "yes", which marks this row
                    // as a forward; Status "DM" is paired with Status_ID 7.
                    objApplicationStatus.Comments_Forward = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);

                    #endregion

                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // The "DM" mobile is texted with template "7". The same code string
                            // goes to GetSMST and ValidateSMSText, and both must accept it for the
                            // message to be sent.
                            UserDetails ud = objd.GetMobile("DM");
                            SText smsText = smst.GetSMST("7");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("7"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                // Same "255" check as elsewhere: any number that already contains
                                // those digits in any position is sent unchanged.
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

                    #endregion

                    // The user returns to the dashboard whether or not the SMS went out.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Forwards with status text "Forward to Minister". The comment fields match btFDM_Click
        /// (Status_ID 6, "PS", "DPS"). The status row targets "Minister" with Status_ID 8 and
        /// Comments_Forward "yes", and the SMS goes to the "Minister" mobile using template "8".
        /// </summary>
        protected void btnFM_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Forward to Minister

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The step guard runs before anything is written, so a redirect here leaves
                    // the application unchanged.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        // Only the exact text "Active" bypasses the comparison; any other
                        // Emp_Status, including null, is treated like "InActive".
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Forward to Minister";
                    // The status text for this handler is "Forward to Minister"; btnDFM_Click
                    // writes the same text with different comment fields.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // designation may still hold a value from earlier in this request if GetStatus
                    // returned null. In that case the acting branch below throws on dd.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }

                    objComments.Status = "Forward to Minister";
                    // The comment row repeats Status_ID 6 with "PS"/"DPS", the same values
                    // btFDM_Click uses; only the status text and the status row differ.
                    objComments.Status_ID = 6;
                    objComments.Comments_Given = "PS";
                    objComments.Comments_From = "DPS";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    // Status "Minister" with Status_ID 8 is the destination recorded for this
                    // forward.
                    objApplicationStatus.Status = "Minister";
                    objApplicationStatus.Status_ID = 8;
                    objApplicationStatus.Comments_From = dnation;
                    objApplicationStatus.Comments_Forward = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);

                    #endregion

                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // The "Minister" mobile is texted with template "8"; an empty number
                            // or a failed template check skips the send without error.
                            UserDetails ud = objd.GetMobile("Minister");
                            SText smsText = smst.GetSMST("8");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("8"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

                    #endregion

                    // Redirect after the writes; an exception from the SMS block never reaches
                    // this point, because the empty catch handles it.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes the same status text, status row (DSE, Status_ID 4, Comments_Return "yes") and
        /// SMS (DSE, template "12") as btnRDSE_Click. The comment row, however, carries Status_ID 6
        /// with Comments_Given "PS" and Comments_From "DPS" instead of 5, "DPS" and "DSE".
        /// </summary>
        protected void btnDRDSE_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Deactivated User Return to DSE

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The session Status is parsed again for each click, so changing it between
                    // clicks changes which applications pass the guard.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            // Example: an InActive account with session Status 6 and stored
                            // StatusID 6 passes the check and goes on to return the application.
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Return to DSE";
                    // The stored status becomes "Return to DSE", identical to what btnRDSE_Click
                    // writes.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // The session designation is compared with the application's stored
                    // designation to decide between the user's own title and the "Acting " prefix.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }
                    objComments.Status = "Return to DSE";
                    // Status_ID 6, "PS" and "DPS" are the values that set this comment row apart
                    // from btnRDSE_Click's.
                    objComments.Status_ID = 6;
                    objComments.Comments_Given = "PS";
                    objComments.Comments_From = "DPS";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "DSE";
                    objApplicationStatus.Status_ID = 4;
                    objApplicationStatus.Comments_From = dnation;
                    // Comments_Return "yes" marks the row as a return to the DSE step, Status_ID
                    // 4.
                    objApplicationStatus.Comments_Return = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);

                    #endregion

                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // Same recipient and template as btnRDSE_Click: the "DSE" mobile and
                            // template code "12".
                            UserDetails ud = objd.GetMobile("DSE");
                            SText smsText = smst.GetSMST("12");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("12"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

                    #endregion

                    // Redirect to the dashboard once the writes are done.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Forwards to the minister like btnFM_Click: status text "Forward to Minister", status row
        /// Minister/8 with Comments_Forward, and SMS template "8". The comment row instead records
        /// Status_ID 7 with Comments_Given "DM" and Comments_From "PS".
        /// </summary>
        protected void btnDFM_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Deactivated User Forward to Minister

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The same guard as the other handlers: the session Status must equal the
                    // stored StatusID unless the account is Active.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Forward to Minister";
                    // The status text matches btnFM_Click; a reader of the status alone cannot
                    // tell the two handlers apart.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // The designation fallback here is the same: own title on a match or on the
                    // two payment/permit states, otherwise "Acting " plus the stored designation.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }


                    objComments.Status = "Forward to Minister";
                    // The comment Status_ID is 7 here, one higher than btnFM_Click's 6, with
                    // "DM"/"PS" as the given/from pair.
                    objComments.Status_ID = 7;
                    objComments.Comments_Given = "DM";
                    objComments.Comments_From = "PS";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "Minister";
                    // The destination row is Minister with Status_ID 8, the same as in
                    // btnFM_Click.
                    objApplicationStatus.Status_ID = 8;
                    objApplicationStatus.Comments_From = dnation;
                    objApplicationStatus.Comments_Forward = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);

                    #endregion

                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // The minister's mobile is texted with template "8"; the template text
                            // follows the application number after a single space.
                            UserDetails ud = objd.GetMobile("Minister");
                            SText smsText = smst.GetSMST("8");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("8"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                // Example: a stored number 0755000000 contains "255" at index 3
                                // (the digits 7, 5, 5 do not match, but 5, 5, 0 do not either;
                                // only numbers with the exact run "255" are skipped). Numbers
                                // without that run gain the prefix.
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

          
                    #endregion

                    // The redirect runs after the writes, whether or not the SMS was sent.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns the application with status text "Return to PS". The comment row gets Status_ID
        /// 7, Comments_Given "DM" and Comments_From "PS". The status row gets Status "PS",
        /// Status_ID 6 and Comments_Return "yes". The SMS goes to the "PS" mobile using template
        /// "13".
        /// </summary>
        protected void btnRPS_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Return to PS

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // Same step guard: for example, session Status 7 against stored StatusID 7
                    // lets a non-active user continue.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }


                    // The details are loaded first and the status is then overwritten with "Return
                    // to PS" on the same NewPermit object.
                    NewPermit objMail = objpermitapplication.GePDetails(pID);
                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Return to PS";
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();

                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // The same designation rule applies. Example: session "DM" and stored "DM"
                    // keep "DM" as the comment's designation.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }

                    objComments.Status = "Return to PS";
                    // The comment row takes Status_ID 7, while the status row below takes 6; the
                    // return goes to a lower number than the comment's.
                    objComments.Status_ID = 7;
                    objComments.Comments_Given = "DM";
                    objComments.Comments_From = "PS";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "PS";
                    // Status "PS" with Status_ID 6 and Comments_Return "yes" record the return to
                    // the PS step.
                    objApplicationStatus.Status_ID = 6;
                    objApplicationStatus.Comments_From = dnation;
                    objApplicationStatus.Comments_Return = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);
                    #endregion

                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            UserDetails ud = objd.GetMobile("PS");
                            // Template "13" is used for returns to PS, in this handler and in
                            // btnMRPS_Click.
                            SText smsText = smst.GetSMST("13");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("13"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

                    #endregion

                    // The dashboard redirect follows the writes; SMS errors are already swallowed
                    // above.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Also returns to PS, with the same status text, status row (PS, Status_ID 6,
        /// Comments_Return) and SMS (PS, template "13") as btnRPS_Click. The comment row instead
        /// records Status_ID 8, Comments_Given "Minister" and Comments_From "DM".
        /// </summary>
        protected void btnMRPS_Click(object sender, EventArgs e)
        {
            if (this.IsValid)
            {
                try
                {
                    #region Return to PS

                    AddComments objComments = new AddComments();
                    NewPermit objpermitapplication = new NewPermit();
                    ApplicationStatus objApplicationStatus = new ApplicationStatus();
                    UserDetails objd = new UserDetails();

                    string st = "";
                    long ss = 0;
                    // The session Status parse and the stored StatusID comparison are the same as
                    // in every other handler.
                    long status = int.Parse(Session["Status"].ToString());
                    NewPermit go = objpermitapplication.GetStatus(pID);
                    if (go != null)
                    {
                        ss = go.StatusID;
                    }

                    UserDetails uu = objd.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (uu != null)
                    {
                        st = uu.Emp_Status;
                        if (st == "Active") //For Employee Login
                        {

                        }
                        else if (st == "InActive") //For Deactivate Account
                        {
                            // A non-active user acting on an application whose StatusID differs
                            // from the session Status is sent back before any write.
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (ss != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (ss != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    NewPermit objMail = objpermitapplication.GePDetails(pID);

                    objpermitapplication.Application_No = pID;
                    objpermitapplication.Status = "Return to PS";
                    // The stored status becomes "Return to PS", the same text btnRPS_Click writes.
                    objpermitapplication.UpdateStatus(objpermitapplication);

                    objComments.Emp_Detail_ID = (long)Session["EID"];
                    objComments.Application_No = objMail.Application_No;
                    objComments.Transporter_ID = objMail.Transporter_ID;
                    objComments.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objComments.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit dd = objpermitapplication.GetStatus((long)(int)pID);
                    if (dd != null)
                    {
                        designation = dd.Designation;
                    }

                    // desg holds the session designation; result is true only for an exact,
                    // case-sensitive match with the stored designation.
                    result = String.Equals(desg, designation);
                    if (result == true)
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }

                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objComments.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        objComments.Designation = "Acting " + dd.Designation;

                    }

                    objComments.Status = "Return to PS";
                    // Status_ID 8 and the "Minister"/"DM" pair set this comment row apart from
                    // btnRPS_Click's 7 and "DM"/"PS".
                    objComments.Status_ID = 8;
                    objComments.Comments_Given = "Minister";
                    objComments.Comments_From = "DM";
                    objComments.AuditBy = (long)Session["EID"];

                    objComments.InsertComments(objComments);

                    objApplicationStatus.Application_No = (long)(int)pID;
                    objApplicationStatus.Status = "PS";
                    // The destination row is PS with Status_ID 6, the same as in btnRPS_Click.
                    objApplicationStatus.Status_ID = 6;
                    objApplicationStatus.Comments_From = dnation;
                    objApplicationStatus.Comments_Return = "yes";
                    objApplicationStatus.AuditBy = (long)Session["EID"];
                    objApplicationStatus.UpdateComments(objApplicationStatus);


                    #endregion
                    #region SMS

                    try
                    {
                        S_SMS sS_SMS = smss.getSMSText();
                        if (sS_SMS != null)
                        {
                            // The PS mobile number is looked up by role name; a null result or an
                            // empty number means no message is sent.
                            UserDetails ud = objd.GetMobile("PS");
                            SText smsText = smst.GetSMST("13");
                            if (!string.IsNullOrEmpty(ud.Mobile_Number) && smst.ValidateSMSText("13"))
                            {
                                string username = sS_SMS.UserName;
                                string password = BusinessLayer.Common.Utility.DecodeFrom64(sS_SMS.PWD);
                                string senderid = sS_SMS.From_Address;
                                string msg = "Application No : " + objMail.Permit_Application_No + " " + smsText.E_Text;
                                string recepientno = ud.Mobile_Number;
                                // Example: 712345678 becomes 255712345678 before it is handed to
                                // the gateway.
                                if (!recepientno.Contains("255"))
                                {
                                    recepientno = "255" + recepientno;
                                }
                                string service = sS_SMS.Mobile_Service;
                                SMSGateway.PushSMS(password, username, senderid, service, msg, recepientno);
                            }
                        }
                    }
                    catch
                    { }

                    #endregion

                    // Last step of the handler: back to the dashboard after the writes and the
                    // optional SMS.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Only the exception message reaches the page; status, comment and status-row
                    // writes made before the failure remain.
                    Response.Write(ex.Message);
                }
            }
        }


    }
}
