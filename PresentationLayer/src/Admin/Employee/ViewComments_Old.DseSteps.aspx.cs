/*
 * Handles the buttons that move one permit application, identified by the page field pID, between
 * review stages: forward to DPS or PS, return to ADS or SE, forward from DPS to PS, or return to
 * the applicant. Each handler runs only when page validation passes. It first gates the action by
 * comparing the application's current status id with the session's Status value, unless the
 * employee's assignment record says Active. It then saves the new permit status, inserts an
 * AddComments row built from session values and the HTML-encoded txtComments text, and updates the
 * ApplicationStatus row. Each handler notifies the next holder by SMS, and the return-to-applicant
 * path also stores an optional upload and emails the transporter. The handlers share the page
 * fields pID, desg, designation, result and dnation, and each ends with a redirect.
 */
using BusinessLayer.BusinessEntities.AA;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.AS;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using PresentationLayer.UI;
using System;
using System.Web;
using System.Web.Security;
using System.Web.Security.AntiXss;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        #region FDPS

        /// <summary>
        /// Forwards the application to DPS. It writes the permit status "Forward to DPS", logs the
        /// comment under Status_ID 4 and moves the ApplicationStatus row to "DPS" with Status_ID 5.
        /// It then texts the DPS holder's mobile with SMS template "5" and returns to the
        /// dashboard.
        /// </summary>
        protected void btnFDPS_Click(object sender, EventArgs e)
        {
            // When any validator on the page fails, the click does nothing and the page re-renders
            // with its validation messages.
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();

                    UserDetails ud = new UserDetails();

                    string eStatus = "";
                    long eID = 0;

                    // The session Status value is read with int.Parse on its string form, so a
                    // missing key or a non-numeric value throws here and the outer catch writes
                    // the message.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    // eID keeps 0 when no status row is found for pID, so a session Status other
                    // than 0 then fails the gate below.
                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    // Looks up the logged-in employee's assignment through the session EID so that
                    // its Emp_Status can decide whether the status gate applies.
                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // Only an Active employee skips the gate. For "InActive" or any other
                        // value, the action goes ahead only when the application's StatusID equals
                        // the session Status. For example, StatusID 4 with session Status "5"
                        // redirects to the dashboard, while StatusID 5 with "5" continues.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    // Response.Redirect with a single argument ends the response
                                    // by aborting the request thread, so none of the updates below
                                    // run for a redirected user.
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        // With no assignment record at all, the same StatusID check applies as for
                        // a non-Active employee.
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    // The full permit record is read before the status change. It supplies
                    // Application_No, Transporter_ID and Permit_Application_No for the comment and
                    // the SMS text, and if it is null the first member access throws into the
                    // outer catch.
                    NewPermit pro1 = pro.GePDetails(pID);

                    // The NewPermit instance used for the lookups is reused as the update carrier,
                    // with only Application_No and Status set before UpdateStatus.
                    pro.Application_No = pID;
                    pro.Status = "Forward to DPS";
                    pro.UpdateStatus(pro);

                    // The unboxing cast needs the session EID to be stored as a long. A boxed int
                    // there would throw InvalidCastException, even though the same value is parsed
                    // from its string form above.
                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    // HtmlEncode with true also encodes characters that are safe in HTML, so the
                    // stored comment text is already in encoded form.
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // designation is cleared here so that a missing status row does not leave a
                    // value from an earlier request in the comparison.
                    designation = "";
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    // result records whether the logged-in user's session designation matches the
                    // designation on the application's current status.
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        // For these two status designations the user's own session designation is
                        // kept even when it does not match.
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // Otherwise the comment is labelled as made on another's behalf. For
                            // example, session designation "DSE" against status designation "DPS"
                            // gives "Acting DPS".
                            ac.Designation = "Acting " + designation;
                        }
                    }
                    ac.Status = "Forward to DPS";
                    // The comment row and the ApplicationStatus row carry separate status ids: 4
                    // here and 5 below.
                    ac.Status_ID = 4;
                    ac.Comments_Given = "DSE";
                    ac.Comments_From = "ADS";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "DPS";
                    apst.Status_ID = 5;
                    // dnation is a page field set outside this handler, and it is recorded as the
                    // sender on the status row.
                    apst.Comments_From = dnation;
                    apst.Comments_Forward = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    apst.UpdateComments(apst);

                    // The SMS step sits in its own try with an empty catch, so a gateway failure,
                    // a missing template or a null mobile record is ignored and the redirect still
                    // happens.
                    try
                    {
                        S_SMS sms = smss.getSMSText();
                        if (sms != null)
                        {
                            // The recipient is found by the role string "DPS", and the SMS
                            // template is looked up under key "5".
                            UserDetails nSMS = ud.GetMobile("DPS");
                            SText stext = smst.GetSMST("5");

                            // No SMS is sent when the recipient has no mobile number or when
                            // ValidateSMSText rejects template "5".
                            if (!string.IsNullOrEmpty(nSMS.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("5"))
                                {
                                    string uname = sms.UserName;
                                    // The stored gateway password is passed through
                                    // Utility.DecodeFrom64 before it goes to the gateway.
                                    string upwd = Utility.DecodeFrom64(sms.PWD);
                                    string sid = sms.From_Address;
                                    // The text is the permit application number followed by the
                                    // template text, for example "Application No : P-17 " followed
                                    // by the template's E_Text.
                                    string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;
                                    string mnumber = nSMS.Mobile_Number;
                                    // The digits "255" are prefixed only when the number does not
                                    // already contain them. For example, "712000000" becomes
                                    // "255712000000", while "255712000000" stays unchanged.
                                    if (!mnumber.Contains("255"))
                                    {
                                        mnumber = "255" + mnumber;
                                    }
                                    string mserice = sms.Mobile_Service;
                                    SMSGateway.PushSMS(upwd, uname, sid, mserice, msg, mnumber);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Reached only after the permit status, comment and application status have
                    // all been written; the SMS outcome does not affect it.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    // Any failure before this point, such as a missing session key or a null
                    // permit record, leaves the page showing only the exception message.
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion FDPS

        #region FPS

        /// <summary>
        /// Forwards the application to PS using the same gate, comment and SMS flow as the DPS
        /// forward. The permit status becomes "Forward to PS", the ApplicationStatus row moves to
        /// "PS" with Status_ID 6, and the PS holder is texted with template "6".
        /// </summary>
        protected void btnFPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();

                    UserDetails ud = new UserDetails();

                    string eStatus = "";
                    long eID = 0;

                    // The session Status string is parsed to a number for comparison with the
                    // application's StatusID. It is not reset here, and a failed parse goes to the
                    // outer catch.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    // eID stays 0 if no status row is returned.
                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // Only "Active" bypasses the gate. Every other Emp_Status value, including
                        // "InActive", needs eID to equal the session Status.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    // The permit details are fetched before UpdateStatus changes the status, and
                    // they feed the comment and the SMS text.
                    NewPermit pro1 = pro.GePDetails(pID);

                    pro.Application_No = pID;
                    pro.Status = "Forward to PS";
                    // UpdateStatus runs before the comment is inserted, so a failure in the
                    // comment insert leaves the new permit status already saved.
                    pro.UpdateStatus(pro);

                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    // Unlike the DPS forward, designation is not cleared first, so the field keeps
                    // whatever value it already held when no status row comes back.
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // This branch reads st.Designation directly, which equals designation
                            // whenever st was found.
                            ac.Designation = "Acting " + st.Designation;
                        }
                    }
                    ac.Status = "Forward to PS";
                    // The comment is stored with Status_ID 4, Comments_Given "DSE" and
                    // Comments_From "ADS", the same as the DPS forward; only the status text
                    // differs.
                    ac.Status_ID = 4;
                    ac.Comments_Given = "DSE";
                    ac.Comments_From = "ADS";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "PS";
                    // The ApplicationStatus row moves to "PS" with Status_ID 6 and is marked as a
                    // forward.
                    apst.Status_ID = 6;
                    apst.Comments_From = dnation;
                    apst.Comments_Forward = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    apst.UpdateComments(apst);

                    try
                    {
                        S_SMS sms = smss.getSMSText();
                        if (sms != null)
                        {
                            // The PS holder's mobile is looked up, and template key "6" is used
                            // for both the fetch and the validation.
                            UserDetails nSMS = ud.GetMobile("PS");
                            SText stext = smst.GetSMST("6");

                            if (!string.IsNullOrEmpty(nSMS.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("6"))
                                {
                                    string uname = sms.UserName;
                                    string upwd = Utility.DecodeFrom64(sms.PWD);
                                    string sid = sms.From_Address;
                                    string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;
                                    string mnumber = nSMS.Mobile_Number;
                                    // Numbers that do not contain "255" get that prefix before
                                    // being pushed to the gateway.
                                    if (!mnumber.Contains("255"))
                                    {
                                        mnumber = "255" + mnumber;
                                    }
                                    string mserice = sms.Mobile_Service;
                                    SMSGateway.PushSMS(upwd, uname, sid, mserice, msg, mnumber);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The user returns to the dashboard once the database writes finish, whether
                    // or not the SMS was sent.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion FPS

        #region RADS

        /// <summary>
        /// Returns the application to ADS. The permit and comment status become "Return to ADS",
        /// and the ApplicationStatus row goes back to "ADS" with Status_ID 3 and Comments_Return
        /// set instead of Comments_Forward. The ADS holder is then texted with template "11".
        /// </summary>
        protected void btnRADS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();

                    UserDetails ud = new UserDetails();

                    string eStatus = "";
                    long eID = 0;

                    // Same session Status parse as in the forward handlers; this value is what a
                    // non-Active employee's application StatusID must equal.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // The switch admits an Active employee directly and holds everyone else to
                        // the StatusID check.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }
                    // pro1 is read before the permit status is changed and supplies the
                    // identifiers used below.
                    NewPermit pro1 = pro.GePDetails(pID);

                    pro.Application_No = pID;
                    // A return is recorded as the status text "Return to ADS" on the permit
                    // itself.
                    pro.Status = "Return to ADS";
                    pro.UpdateStatus(pro);

                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    // Compares the session designation with the designation on the application's
                    // current status to choose the comment's designation label.
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // A mismatch outside the two payment and issue designations gives
                            // "Acting " plus the status row's designation.
                            ac.Designation = "Acting " + st.Designation;
                        }
                    }
                    ac.Status = "Return to ADS";
                    ac.Status_ID = 4;
                    ac.Comments_Given = "DSE";
                    ac.Comments_From = "ADS";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "ADS";
                    // Status_ID 3 on the ApplicationStatus row, while the comment row keeps
                    // Status_ID 4.
                    apst.Status_ID = 3;
                    apst.Comments_From = dnation;
                    // Comments_Return marks this update as a return rather than a forward.
                    apst.Comments_Return = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    apst.UpdateComments(apst);

                    try
                    {
                        S_SMS sms = smss.getSMSText();
                        if (sms != null)
                        {
                            // The ADS holder is the recipient, and SMS template "11" is used here
                            // as in the SE return.
                            UserDetails nSMS = ud.GetMobile("ADS");
                            SText stext = smst.GetSMST("11");

                            if (!string.IsNullOrEmpty(nSMS.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("11"))
                                {
                                    string uname = sms.UserName;
                                    string upwd = Utility.DecodeFrom64(sms.PWD);
                                    string sid = sms.From_Address;
                                    // The message combines the permit application number with the
                                    // text of template "11".
                                    string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;
                                    string mnumber = nSMS.Mobile_Number;
                                    if (!mnumber.Contains("255"))
                                    {
                                        mnumber = "255" + mnumber;
                                    }
                                    string mserice = sms.Mobile_Service;
                                    SMSGateway.PushSMS(upwd, uname, sid, mserice, msg, mnumber);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The redirect follows the ApplicationStatus update, and any SMS error has
                    // already been swallowed by the inner catch.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion RADS

        #region RSE

        /// <summary>
        /// Returns the application to SE. The permit and comment status become "Return to SE", the
        /// comment is tagged Comments_From "SE", and the ApplicationStatus row moves to "Senior
        /// Engineer" with Status_ID 11. The SMS recipient is found by the designation on the
        /// application's current status row, not by a fixed role string.
        /// </summary>
        protected void btnRSE_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();

                    UserDetails ud = new UserDetails();

                    string eStatus = "";
                    long eID = 0;

                    // The session Status is parsed for the same StatusID gate used by the other
                    // handlers.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // Only an Active assignment skips the StatusID check; any other status
                        // value redirects when the two ids differ.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // Permit details are loaded before the status change, for the comment and the
                    // SMS.
                    NewPermit pro1 = pro.GePDetails(pID);

                    pro.Application_No = pID;
                    // The permit status text records a return to SE.
                    pro.Status = "Return to SE";
                    pro.UpdateStatus(pro);
                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    // result is true only when the session designation exactly matches the status
                    // row's designation, so the comparison is case-sensitive.
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // For example, a session designation of "DSE" against a status
                            // designation of "ADS" gives "Acting ADS".
                            ac.Designation = "Acting " + st.Designation;
                        }
                    }
                    ac.Status = "Return to SE";
                    ac.Status_ID = 4;
                    ac.Comments_Given = "DSE";
                    // Comments_From is "SE" here, unlike the forward and ADS-return handlers,
                    // which use "ADS".
                    ac.Comments_From = "SE";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "Senior Engineer";
                    // The ApplicationStatus row is set to "Senior Engineer" with Status_ID 11 and
                    // marked as a return.
                    apst.Status_ID = 11;
                    apst.Comments_From = dnation;
                    apst.Comments_Return = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    apst.UpdateComments(apst);

                    try
                    {
                        S_SMS sms = smss.getSMSText();
                        if (sms != null)
                        {
                            // The recipient is chosen by st.Designation, so the SMS goes to
                            // whoever holds the designation on the current status row. A null st
                            // throws here and the inner catch skips the SMS.
                            UserDetails nSMS = ud.GetMobile(st.Designation);
                            // Template key "11" is shared with the ADS return.
                            SText stext = smst.GetSMST("11");

                            if (!string.IsNullOrEmpty(nSMS.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("11"))
                                {
                                    string uname = sms.UserName;
                                    string upwd = Utility.DecodeFrom64(sms.PWD);
                                    string sid = sms.From_Address;
                                    string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;

                                    string mnumber = nSMS.Mobile_Number;
                                    if (!mnumber.Contains("255"))
                                    {
                                        mnumber = "255" + mnumber;
                                    }
                                    string mserice = sms.Mobile_Service;
                                    SMSGateway.PushSMS(upwd, uname, sid, mserice, msg, mnumber);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The dashboard redirect runs after the SMS attempt, whatever its result.
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion RSE

        #region DSERT

        /// <summary>
        /// Returns the application to the applicant. After the same gate, it writes the comment and
        /// two permit status updates, sets the ApplicationStatus row to "Applicant" with Status_ID
        /// 0, and saves an optional uploaded file. It then emails the transporter's registered
        /// address and texts the transporter's contact number. Any failure, including in the email
        /// or SMS, ends in a dashboard redirect, because this handler's outer catch redirects
        /// instead of writing the error.
        /// </summary>
        protected void btnDSERT_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();

                    UserDetails ud = new UserDetails();
                    // This instance is used only to load the SMTP settings through getSMTPText.
                    S_SMTP SMTP = new S_SMTP();

                    string eStatus = "";
                    long eID = 0;

                    // The session Status is parsed for the StatusID gate.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // An Active assignment skips the gate; any other status needs the
                        // application's StatusID to equal the session Status.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // pro1 is both the source of the identifiers and, after its Status is changed,
                    // the object passed to the first UpdateStatus.
                    NewPermit pro1 = pro.GePDetails(pID);

                    // The loaded record is given the status "Issues" and saved further down, after
                    // the comment insert.
                    pro1.Status = "Issues";

                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    // result holds the exact match between the session designation and the current
                    // status row's designation.
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // The "Acting " label uses the status row's designation when the two
                            // designations differ.
                            ac.Designation = "Acting " + st.Designation;
                        }
                    }
                    // The comment is recorded as "Return to Applicant", while the permit record
                    // was given "Issues" just above.
                    ac.Status = "Return to Applicant";
                    ac.Status_ID = 4;
                    ac.Comments_Given = "DSE";
                    ac.Comments_From = "ADS";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);
                    // The first status write saves pro1 with "Issues". The second write below
                    // passes pro carrying only Application_No and "Return to Applicant".
                    pro.UpdateStatus(pro1);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "Applicant";
                    // Status_ID 0 is written with the status "Applicant" and marked as a return.
                    apst.Status_ID = 0;
                    apst.Comments_From = dnation;
                    apst.Comments_Return = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    apst.UpdateComments(apst);

                    pro.Application_No = pID;
                    pro.Status = "Return to Applicant";
                    // This status write runs after the ApplicationStatus update and uses the
                    // lightweight pro instance, not the fully loaded pro1.
                    pro.UpdateStatus(pro);

                    // A document is stored only when the file upload control received a file;
                    // otherwise this step is skipped.
                    if (fuTrans.HasFile)
                    {
                        // Path.GetFileName drops any client-side directory part, so
                        // "C:\docs\note.pdf" becomes "note.pdf".
                        string fileName = System.IO.Path.GetFileName(fuTrans.FileName);
                        // The file is saved under the Transporter folder of f_Path with the permit
                        // application number as a prefix. For example, "P-17" and "note.pdf" give
                        // "P-17_note.pdf".
                        fuTrans.SaveAs(f_Path + "/Transporter/" + pro1.Permit_Application_No + "_" + fileName);
                        pro.Desig_CT = fuTrans.PostedFile.ContentType;
                        pro.Desig_FileName = pro1.Permit_Application_No + "_" + fileName;
                        pro.Desig_Status = Session["Designation"].ToString();
                        // The stored file name, content type and the uploader's designation are
                        // recorded against the permit through UpdateTransDoc.
                        pro.UpdateTransDoc(pro);
                    }

                    // Code for sending email
                    Registration Reg = new Registration();
                    // The transporter's registration supplies the email address, the contact name
                    // and the SMS number. A null result throws on the next member access, and the
                    // outer catch then redirects.
                    Registration Reg1 = Reg.GetRegDetails(pro1.Transporter_ID);
                    string sid = "";
                    // These placeholders are replaced in both branches below.
                    System.Net.Mail.SmtpClient smtpclient = new System.Net.Mail.SmtpClient();
                    int smtpport = 0;
                    System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                    string emailBcc = "";
                    string emailTo = Reg1.Email_ID;
                    string emailSubject = "Application No : " + pro1.Permit_Application_No;

                    // bodyMessage is assembled here but is not passed to the MailMessage
                    // constructor below.
                    string bodyMessage = "Dear " + Reg1.Contact_Person + ", <br><br>";
                    bodyMessage += AntiXssEncoder.HtmlEncode(txtComments.Text, true) + "<br><br>Regards,<br>DSE<br />PELLEBEX (Works)";

                    // Email template key "3" fills emailBcc; it stays empty when no template is
                    // found.
                    SText emt1 = emt.GetEmail("3");
                    if (emt1 != null)
                    {
                        emailBcc = emt1.E_Text;
                    }

                    S_SMTP ssmtp = SMTP.getSMTPText();
                    if (ssmtp != null)
                    {
                        // int.Parse throws on a non-numeric stored port, and the outer catch then
                        // redirects to the dashboard.
                        smtpport = int.Parse(ssmtp.SMTP_Port);
                        sid = ssmtp.From_Address;
                        // The fourth argument of this MailMessage constructor is the body, so the
                        // message body is the template text in emailBcc.
                        message = new System.Net.Mail.MailMessage(sid, emailTo, emailSubject, emailBcc);
                        smtpclient = new System.Net.Mail.SmtpClient(ssmtp.SMTP_Address, smtpport);
                        smtpclient.UseDefaultCredentials = false;
                        // Convert.ToBoolean accepts "True" or "False" in any case and throws on
                        // any other text.
                        smtpclient.EnableSsl = Convert.ToBoolean(ssmtp.SSL_Enable);
                        // The stored SMTP password is decoded with Utility.DecodeFrom64 before it
                        // is used as the credential.
                        smtpclient.Credentials = new System.Net.NetworkCredential(ssmtp.SMTP_UName, Utility.DecodeFrom64(ssmtp.SMTP_Password));
                    }
                    else
                    {
                        // When no SMTP settings row is found, a fixed sender, host, port and
                        // credential are used, and EnableSsl keeps its default of false.
                        sid = "permits@mail.example";
                        message = new System.Net.Mail.MailMessage(sid, emailTo, emailSubject, emailBcc);
                        smtpclient = new System.Net.Mail.SmtpClient("203.0.113.10", 587);
                        smtpclient.UseDefaultCredentials = false;
                        smtpclient.Credentials = new System.Net.NetworkCredential("permits@mail.example", "<SMTP_PASSWORD>");
                    }

                    // The body is sent as HTML.
                    message.IsBodyHtml = true;

                    // Send blocks until the SMTP server responds. Unlike the other handlers, there
                    // is no inner catch here, so a failed send skips the SMS and goes to the outer
                    // catch.
                    smtpclient.Send(message);

                    /////////////Code for sms////////////
                    S_SMS sms = smss.getSMSText();

                    // The SMS goes out only when gateway settings exist and template "16" passes
                    // validation.
                    if (sms != null)
                    {
                        SText stext = smst.GetSMST("16");

                        if (smst.ValidateSMSText("16"))
                        {
                            string uname = sms.UserName;
                            string upwd = Utility.DecodeFrom64(sms.PWD);
                            string sid1 = sms.From_Address;
                            string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;

                            // The number is the transporter's Contact_Per_Home from the
                            // registration record, not an employee's mobile.
                            string mnumber = Reg1.Contact_Per_Home;
                            string isd_Code = Reg1.ISD_Code;
                            // When "255" is absent, the registration's ISD code is prefixed if
                            // present, otherwise "255". For example, "700000001" with ISD code
                            // "44" becomes "44700000001".
                            if (!mnumber.Contains("255"))
                            {
                                if (!string.IsNullOrEmpty(isd_Code))
                                {
                                    mnumber = isd_Code + mnumber;
                                }
                                else
                                {
                                    mnumber = "255" + mnumber;
                                }
                            }
                            string mserice = sms.Mobile_Service;
                            SMSGateway.PushSMS(upwd, uname, sid1, mserice, msg, mnumber);
                        }
                    }

                    // Success and failure both end at the dashboard, so the user gets no error
                    // text from this handler.
                    Response.Redirect("Dashboard.aspx");
                }
                catch
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }
        }

        #endregion DSERT

        #region DPSFPS

        /// <summary>
        /// Forwards the application from DPS to PS. The comment is stored with Status_ID 5,
        /// Comments_Given "DPS" and Comments_From "DSE", the ApplicationStatus row moves to "PS"
        /// with Status_ID 6, and the PS holder is texted with template "6". On success it returns
        /// to the inbox rather than the dashboard.
        /// </summary>
        protected void btnDPSFPS_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ac = new AddComments();
                    NewPermit pro = new NewPermit();

                    ApplicationStatus apst = new ApplicationStatus();
                    UserDetails ud = new UserDetails();

                    string eStatus = "";
                    long eID = 0;

                    // The session Status is parsed for the same StatusID gate.
                    long sessionId = int.Parse(Session["Status"].ToString());

                    NewPermit NPd = pro.GetStatus(pID);
                    if (NPd != null)
                    {
                        eID = NPd.StatusID;
                    }

                    UserDetails ud1 = ud.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (ud1 != null)
                    {
                        eStatus = ud1.Emp_Status;

                        // Active employees proceed directly; any other Emp_Status needs the
                        // StatusID to match the session Status.
                        switch (eStatus)
                        {
                            case "Active":
                                break;

                            case "InActive":
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;

                            default:
                                if (eID != sessionId)
                                {
                                    Response.Redirect("Dashboard.aspx");
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (eID != sessionId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // Permit details are loaded before the status write.
                    NewPermit pro1 = pro.GePDetails(pID);

                    pro.Application_No = pID;
                    // The permit status text is the same "Forward to PS" used by the other PS
                    // forward.
                    pro.Status = "Forward to PS";
                    pro.UpdateStatus(pro);

                    ac.Emp_Detail_ID = (long)Session["EID"];
                    ac.Application_No = pro1.Application_No;
                    ac.Transporter_ID = pro1.Transporter_ID;
                    ac.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    ac.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit st = pro.GetStatus(int.Parse(pID.ToString()));
                    if (st != null)
                    {
                        designation = st.Designation;
                    }
                    // result is true when the user's session designation equals the status row's
                    // designation.
                    result = desg == designation;
                    if (result)
                    {
                        ac.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            ac.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            // A mismatched designation outside the payment and issue cases becomes
                            // "Acting " plus the status row's designation.
                            ac.Designation = "Acting " + st.Designation;
                        }
                    }
                    ac.Status = "Forward to PS";
                    // Status_ID 5 and the DPS and DSE tags set this comment apart from the
                    // ADS-stage PS forward, which uses 4, "DSE" and "ADS".
                    ac.Status_ID = 5;
                    ac.Comments_Given = "DPS";
                    ac.Comments_From = "DSE";
                    ac.AuditBy = (long)Session["EID"];
                    ac.InsertComments(ac);

                    apst.Application_No = int.Parse(pID.ToString());
                    apst.Status = "PS";
                    apst.Status_ID = 6;
                    apst.Comments_From = dnation;
                    apst.Comments_Forward = "yes";
                    apst.AuditBy = (long)Session["EID"];
                    // Marks a forward to PS with Status_ID 6, the same values as the other PS
                    // forward.
                    apst.UpdateComments(apst);

                    try
                    {
                        S_SMS sms = smss.getSMSText();
                        if (sms != null)
                        {
                            // The PS holder's mobile and SMS template "6" are used, and any
                            // failure in this block is swallowed.
                            UserDetails nSMS = ud.GetMobile("PS");
                            SText stext = smst.GetSMST("6");

                            if (!string.IsNullOrEmpty(nSMS.Mobile_Number))
                            {
                                if (smst.ValidateSMSText("6"))
                                {
                                    string uname = sms.UserName;
                                    string upwd = Utility.DecodeFrom64(sms.PWD);
                                    string sid = sms.From_Address;
                                    string msg = "Application No : " + pro1.Permit_Application_No + " " + stext.E_Text;
                                    string mnumber = nSMS.Mobile_Number;
                                    if (!mnumber.Contains("255"))
                                    {
                                        mnumber = "255" + mnumber;
                                    }
                                    string mserice = sms.Mobile_Service;
                                    SMSGateway.PushSMS(upwd, uname, sid, mserice, msg, mnumber);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // This handler returns to the inbox instead of the dashboard after a
                    // successful forward.
                    Response.Redirect("Inbox.aspx");
                }
                catch (Exception ex)
                {
                    // Exceptions before the redirect are shown only as their message text.
                    Response.Write(ex.Message);
                }
            }
        }

        #endregion DPSFPS
    }
}
