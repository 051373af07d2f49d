/*
 * Handles two actions of a permit comments page and offers a Roman numeral converter. Returning an
 * application to the DM first checks the session's status against the application's current
 * status, then updates the permit status, inserts a comment, updates the application status record
 * and tries to send an SMS before redirecting to the dashboard. Most of the return step reads the
 * session values EID, Status, EFullName and Designation, and those values must be set before it
 * runs. The image link streams a stored drawing file back in the response, either inline or as a
 * download.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Net.NetworkInformation;
using System.IO;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Web.Security.AntiXss;


namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        protected void btnRDM_Click(object sender, EventArgs e)
        {
            // Nothing runs unless every validator on the page passes, so an empty or invalid
            // comment never reaches the database.
            if (Page.IsValid)
            {
                try
                {
                    #region INSTANCE DECLARATION
                    AddComments objIB_Ass = new AddComments();
                    NewPermit objbh_IB = new NewPermit();
                    ApplicationStatus objbh_Status = new ApplicationStatus();
                    UserDetails objUserDetails = new UserDetails();
                    string status = "";
                    long AppStatus = 0;
                    // A missing Session["Status"] or Session["EID"] throws here, and the outer
                    // catch writes the exception message to the page instead of redirecting.
                    long st = Int32.Parse(Session["Status"].ToString());
                    NewPermit objDAstatus = objbh_IB.GetStatus(pID);
                    if (objDAstatus != null)
                    {
                        AppStatus = objDAstatus.StatusID;
                    }
                    UserDetails objStatus = objUserDetails.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));

                    if (objStatus != null)
                    {
                        status = objStatus.Emp_Status;
                        // Only an "Active" employee may act whatever the application's status is.
                        // Any other employee status, or no assignment record at all, is sent back
                        // to the dashboard when the application's current StatusID differs from
                        // the status stored in the session.
                        if (status == "Active")
                        {
                            //Do not do anything
                        }
                        else if (status == "InActive")
                        {
                            if (AppStatus != st)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (AppStatus != st)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else if (AppStatus != st)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }

                    // The permit details are read before the status update, and later steps reuse
                    // them for the transporter ID and the permit application number in the SMS.
                    NewPermit objWDM = objbh_IB.GePDetails(pID);
                    objbh_IB.Application_No = pID;
                    objbh_IB.Status = "Return to DM";
                    objbh_IB.UpdateStatus(objbh_IB);

                    objIB_Ass.Emp_Detail_ID = (Int64)Session["EID"];
                    objIB_Ass.Application_No = objWDM.Application_No;
                    objIB_Ass.Transporter_ID = objWDM.Transporter_ID;
                    objIB_Ass.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    objIB_Ass.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit objDAdesg = objbh_IB.GetStatus(Convert.ToInt32(pID));
                    if (objDAdesg != null)
                    {
                        designation = objDAdesg.Designation;
                    }
                    // The session designation is compared with the designation recorded for the
                    // application, and the result decides which title is stored with the comment.
                    result = String.Equals(desg, designation);

                    if (result == true)
                    {
                        objIB_Ass.Designation = Session["Designation"].ToString();
                    }
                    else if (designation == "Approved for Payment" || designation == "Issued Permit")
                    {
                        objIB_Ass.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        // If the designations differ and the recorded one is not a final stage,
                        // the comment is signed as acting in the recorded role, so "Director"
                        // becomes "Acting Director". This line needs objDAdesg to be non-null.
                        objIB_Ass.Designation = "Acting " + objDAdesg.Designation;
                    }
                    objIB_Ass.Status = "Return to DM";
                    objIB_Ass.Status_ID = 8;
                    objIB_Ass.Comments_Given = "Minister";
                    objIB_Ass.Comments_From = "DM";
                    objIB_Ass.AuditBy = (Int64)Session["EID"];
                    // The comment is saved with status ID 8, while the status record below is set
                    // to ID 7. Both writes happen before the SMS step, so an SMS failure cannot
                    // undo them.
                    objIB_Ass.InsertComments(objIB_Ass);

                    objbh_Status.Application_No = Convert.ToInt64(Convert.ToInt32(pID));
                    objbh_Status.Status = "DM";
                    objbh_Status.Status_ID = 7;
                    objbh_Status.Comments_From = dnation;
                    objbh_Status.Comments_Return = "yes";
                    objbh_Status.AuditBy = (Int64)Session["EID"];
                    objbh_Status.UpdateComments(objbh_Status);
                    #endregion
                    #region SMSFUNCTION

                    // Any SMS failure is swallowed, so the redirect below still happens after the
                    // data has been saved.
                    try
                    {
                        S_SMS objGateway = smss.getSMSText();
                        if (objGateway != null)
                        {
                            UserDetails objGetMobile = objUserDetails.GetMobile("DM");
                            SText objSms = smst.GetSMST("14");
                            // Message template "14" is sent only if a DM mobile number exists and
                            // that template passes validation.
                            if (!String.IsNullOrEmpty(objGetMobile.Mobile_Number) && smst.ValidateSMSText("14"))
                            {
                                string userid = objGateway.UserName;
                                // The stored gateway password is passed through
                                // Utility.DecodeFrom64 before it is used.
                                string password = Utility.DecodeFrom64(objGateway.PWD);
                                string gateway = objGateway.From_Address;
                                string body = "Application No : " + objWDM.Permit_Application_No + " " + objSms.E_Text;
                                string tonumber = objGetMobile.Mobile_Number;
                                // The prefix is added only when "255" appears nowhere in the
                                // number, so "0712345678" becomes "2550712345678".
                                if (!tonumber.Contains("255"))
                                {
                                    tonumber = "255" + tonumber;
                                }

                                string service = objGateway.Mobile_Service;
                                SMSGateway.PushSMS(password, userid, gateway, service, body, tonumber);
                            }
                        }
                    }
                    catch
                    {

                    }
                    #endregion
                    Response.Redirect("Dashboard.aspx");
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit objbh_IB = new NewPermit();
            NewPermit objWDMS = objbh_IB.GePDetails(pID);
            if (objWDMS != null)
            {
                // The file path is built from f_Path, the Drawings folder and the link's text, so
                // the link text must be the exact stored file name.
                string fpath = f_Path + "/Drawings/";
                Response.Clear();

                // If a content type is recorded, the whole file is read into memory and shown
                // inline. If not, it is streamed as a generic download attachment.
                if (objWDMS.Drawings_CT != null)
                {
                    Response.ContentType = objWDMS.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);
                    byte[] bytes = System.IO.File.ReadAllBytes(fpath + lnkImages.Text);
                    Response.BinaryWrite(bytes);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(fpath + lnkImages.Text);
                }
                // Ending the response stops the rest of the page from rendering after the file
                // bytes.
                Response.End();
            }
        }
        #region ROMAN CONVERSION
        public static string ToRomanNumeral(int number)
        {
            string _ToNumeral = string.Empty;
            // Each pass takes the first entry in numerals that is not larger than the remaining
            // value, so numerals must be in descending order and must reach 1, or FindIndex
            // returns -1. For 14 with a descending list that includes 10 and 4, the result is "X"
            // then "IV". Zero or a negative number returns an empty string.
            while (number > 0)
            {
                int existing = numerals.FindIndex(i => i <= number);
                number -= numerals[existing];
                _ToNumeral += romanNumerals[existing];
            }
            return _ToNumeral;
        }
        #endregion ROMAN CONVERSION
    }
}
