/*
 * Returns a permit application to the DM, serves the application's drawing file, and converts
 * integers to Roman numerals. The return handler first checks the user's assignment status and the
 * application's current StatusID against Session["Status"], redirecting to Dashboard.aspx when
 * they differ. It then updates the permit status, inserts a comment record, updates the
 * application status record and tries to send an SMS, in that order. Session values EID, Status,
 * EFullName and Designation and the pID field are shared across these steps.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Common;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Data.SqlClient;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : Page
    {
        protected void btnRDM_Click(object sender, EventArgs e)
        {

            if (Page.IsValid)
            {
                try
                {
                    AddComments c = new AddComments();
                    NewPermit np = new NewPermit();
                    ApplicationStatus ast = new ApplicationStatus();
                    UserDetails emp = new UserDetails();
                    String st = "";
                    long Status = 0;
                    // SId is the status the session expects the application to be in.
                    long SId = int.Parse(Session["Status"].ToString());
                    NewPermit nps = np.GetStatus(pID);
                    if (nps != null)
                    {
                        Status = nps.StatusID;
                    }
                    UserDetails eds = emp.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (eds != null)
                    {
                        st = eds.Emp_Status;
                        // Active users always proceed. An InActive user, any other status, or a
                        // missing assignment record is redirected when the application's StatusID
                        // differs from SId.
                        if (st == "Active")
                        {

                        }
                        else if (st == "InActive")
                        {
                            if (Status != SId)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (Status != SId)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }

                    }
                    else
                    {
                        if (Status != SId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // npd supplies Application_No and Transporter_ID for the comment, and
                    // Permit_Application_No for the SMS text.
                    NewPermit npd = np.GePDetails(pID);
                    np.Application_No = pID;
                    np.Status = "Return to DM";
                    np.UpdateStatus(np);

                    c.Emp_Detail_ID = (long)Session["EID"];
                    c.Application_No = npd.Application_No;
                    c.Transporter_ID = npd.Transporter_ID;
                    c.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                    c.FullName = Session["EFullName"].ToString();
                    desg = Session["Designation"].ToString();
                    NewPermit nde = np.GetStatus(pID);
                    if (nde != null)
                    {
                        designation = nde.Designation;
                    }
                    // The session designation is kept when it matches the status record's
                    // designation, or when that record reads "Approved for Payment" or "Issued
                    // Permit". Otherwise the comment is signed as "Acting " plus the record's
                    // designation.
                    result = String.Equals(desg, designation);
                    if (result)
                    {
                        c.Designation = Session["Designation"].ToString();
                    }
                    else if (designation == "Approved for Payment" || designation=="Issued Permit")
                    {
                        c.Designation = Session["Designation"].ToString();
                    }
                    else
                    {
                        c.Designation = "Acting " + nde.Designation;
                    }
                    // The comment record gets Status_ID 8, while the application status record
                    // below gets Status_ID 7 with Comments_Return set to "yes".
                    c.Status = "Return to DM";
                    c.Status_ID = 8;
                    c.Comments_Given = "Minister";
                    c.Comments_From = "DM";
                    c.AuditBy = (long)Session["EID"];
                    c.InsertComments(c);

                    ast.Application_No = pID;
                    ast.Status = "DM";
                    ast.Status_ID = 7;
                    ast.Comments_From = dnation;
                    ast.Comments_Return = "yes";
                    ast.AuditBy = (long)Session["EID"];
                    ast.UpdateComments(ast);
                    // Sending the SMS is best effort: any exception here is swallowed, so the
                    // status changes already saved stand and the redirect still runs.
                    try
                    {
                        S_SMS smss1 = smss.getSMSText();
                        if (smss1 != null)
                        {
                            UserDetails uds1 = emp.GetMobile("DM");
                            SText st1 = smst.GetSMST("14");
                            // A message is only sent when the DM has a mobile number and template
                            // "14" passes ValidateSMSText.
                            if (!string.IsNullOrEmpty(uds1.Mobile_Number) && smst.ValidateSMSText("14"))
                            {

                                string UserName = smss1.UserName;
                                // The stored password is decoded with Utility.DecodeFrom64 before
                                // it is passed to the gateway.
                                string Password = Utility.DecodeFrom64(smss1.PWD);
                                string Destination = smss1.From_Address;
                                string Message = "Application No : " + npd.Permit_Application_No + " " + st1.E_Text;
                                string Source1 = uds1.Mobile_Number;
                                // "255" is prefixed only when it appears nowhere in the number, so
                                // "712345678" becomes "255712345678".
                                if (!Source1.Contains("255"))
                                {
                                    Source1 = "255" + Source1;
                                }
                                string Service = smss1.Mobile_Service;
                                SMSGateway.PushSMS(Password, UserName, Destination, Service, Message, Source1);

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
        protected void lnkImages_Click(object sender, EventArgs e)
        {
            NewPermit nh = new NewPermit();
            NewPermit nw = nh.GePDetails(pID);
            if (nw != null)
            {
                // The file is looked up in the Drawings folder under f_Path, using the link's text
                // as the file name.
                String FilePath = f_Path + "/Drawings/";
                Response.Clear();
                // With a stored content type the bytes are sent inline. Otherwise TransmitFile
                // streams the file as an octet-stream attachment without loading it into memory.
                if (nw.Drawings_CT != null)
                {
                    Response.ContentType = nw.Drawings_CT;
                    Response.AddHeader("content-disposition", "inline;filename=" + lnkImages.Text);

                    Byte[] data1 = File.ReadAllBytes(FilePath + lnkImages.Text);
                    Response.BinaryWrite(data1);
                }
                else
                {
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("content-disposition", "attachment;filename=" + lnkImages.Text);
                    Response.TransmitFile(FilePath + lnkImages.Text);
                }
                // Ending the response keeps page markup from being appended after the file bytes.
                Response.End();
            }
        }
        /// <summary>
        /// Greedy conversion: each pass takes the first entry in numerals that is at most the
        /// remaining number, subtracts it and appends the matching romanNumerals entry. With
        /// descending entries, 14 becomes 10 then 4. Zero or negative input returns an empty
        /// string. If no entry fits, FindIndex returns -1 and indexing throws.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            string romanNumeral = string.Empty;

            while (number > 0)
            {
                int index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                romanNumeral += romanNumerals[index];
            }

            return romanNumeral;
        }
    }
}
