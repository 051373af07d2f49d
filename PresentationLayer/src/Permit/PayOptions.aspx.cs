/*
 * Shows the fee-payment choices for one permit application and sends the user on to the chosen
 * payment page. Each request decodes the permit id from the query string, stamps the transporter's
 * activity time and looks up the invoice control number. On the first load it also checks that the
 * permit is approved for payment and owned by the signed-in transporter. It then works out the fee
 * and surcharge still owed by subtracting what the permit's fee rows already show. If less than
 * one unit remains, the user is sent back to the dashboard.
 */
using BusinessLayer;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PresentationLayer.Permit
{
    public partial class PayOptions : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer objects used only to call lookups; a Web Forms page instance lives for
        /// one request, so none of these fields carry values between postbacks.
        /// </summary>
        Surcharge sch = new Surcharge();

        NewPermit viewPermit = new NewPermit();
        WeightTicketAxel wta = new WeightTicketAxel();
        WeightTicketGVM wtg = new WeightTicketGVM();
        PermitDays pds = new PermitDays();
        Invoice inv = new Invoice();
        /// <summary>
        /// Invoice control number for the application, refilled on every request including
        /// postbacks, and left empty when no control record is found.
        /// </summary>
        string cntno = string.Empty;

        /// <summary>
        /// Decoded in Page_Load on every request, so click handlers, which run after Page_Load, see
        /// the same id that built the page.
        /// </summary>
        public long pID;
        public Default1 Master
        {
            get { return (Default1)base.Master; }
        }
        public string lang = "";

        Registration empUser = new Registration();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without a Contact in session the user goes to the site start page; Response.Redirect
            // ends the request, so nothing below runs for them.
            if (Session["Contact"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            else
            {

                try
                {
                    if (!string.IsNullOrEmpty(Request.QueryString["pID"]))
                    {
                        // A missing pID, or one that fails to decode or parse as a number, sends
                        // the user to the dashboard instead.
                        pID = Convert.ToInt32(Convert.ToInt32(Utility.DecodeFrom64(Request.QueryString["pID"])));
                    }
                    else
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                }
                catch
                {
                    Response.Redirect("Dashboard.aspx");
                }

                //Update User Last Activity Time
                empUser.Transporter_ID = (long)int.Parse(Session["TID"].ToString());
                empUser.UpdateTime(empUser);

                var transPermit = new NewPermit();
                transPermit = viewPermit.GetAppNo(pID);

                //Control_No
                var cntrl = inv.GetIDetails_Service_Control(transPermit.Permit_Application_No);
                if (cntrl != null)
                {
                    cntno = cntrl.Control_No;
                }
                else
                {
                    cntno = string.Empty;
                }
                //End

                if (!IsPostBack)
                {
                    Master.lbl_User = Session["Contact"].ToString();
                    var newPermit = new NewPermit();
                    var schedule = new Schedule();
                    var currency = new DollarConversion();
                    var amount = new PermitAmount();
                    var payment = new Payment();

                    NewPermit newpermitRefNo = newPermit.GePDetails(pID);
                    // Only an application in the exact status Approved for Payment whose
                    // Transporter_ID matches the session TID gets past here; any other permit,
                    // including one owned by another transporter, goes back to the dashboard.
                    if (newpermitRefNo.Status != "Approved for Payment" || Convert.ToInt64(newpermitRefNo.Transporter_ID) != Convert.ToInt64(Session["TID"]))
                    {
                        Response.Redirect("Dashboard.aspx");
                    }

                    var permits = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    var registration = new Registration();
                    var permitAppNo = newPermit.GetAppNo(pID);

                    var tpno = newPermit.GetTPNo(pID);

                    // Breadcrumb trail to the application view and to this page, with both links
                    // passing the id through Utility.GetEncryptedData.
                    lblview.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='ViewPermit.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>View Application</a>";

                    lblfee.Text = "<font color='black'>&nbsp;&gt;&gt;&nbsp;</font><a class='navigationbar' href='PayOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "'>Permit Fee Options</a>";

                    string PermitAppNo = permitAppNo.Permit_Application_No;

                    long Fee = 0;
                    decimal Surcharge = 0;
                    long SNo = 0;

                    Invoice ivc = inv.GetIDetails(PermitAppNo);
                    var SNA = ivc.SNO;

                    // The gross fee is the fee-table entry named by the PFee of the GetDFHS
                    // record; when EditFee returns null, Fee stays 0.
                    WeightTicketGVM weight = wtg.GetWeightNo(PermitAppNo);
                    long NO = weight.Weight_Ticket_SNo;
                    WeightTicketGVM wtdfhs = wtg.GetDFHS(PermitAppNo);
                    PermitAmount amtGVM = amount.EditFee(wtdfhs.PFee);
                    if (amtGVM != null)
                    {
                        Fee = amtGVM.Fee;
                    }
                    var scg = sch.EditSurcharge(wtdfhs.PSurcharge);
                    if (scg != null)
                    {
                        SNo = scg.S_Surcharge;
                    }
                    // The base surcharge is the axle GVM surcharge for ticket NO, multiplied by
                    // S_Surcharge when that is above 0; for example 50 with S_Surcharge 2 gives
                    // 100, while S_Surcharge 0 leaves 50.
                    WeightTicketAxel wtAxel = wta.GetTotalSurcharge(NO);
                    Surcharge = wtAxel.Axel_GVM_Surcharge;
                    if (SNo > 0)
                        Surcharge = Surcharge * SNo;

                    schedule.GetSchedule(PermitAppNo);
                    permits.Permit_Application_No = PermitAppNo;
                    List<BusinessLayer.BusinessEntities.Transporter.Permit> pmt = permits.GetPermitFees();
                    long amtFee = 0;
                    decimal amtSur = 0;
                    string invNoK = "";
                    string receiptNoK = "";
                    string invNoH = "";
                    string receiptNoH = "";
                    var permitsList = new List<Payment>();
                    permitsList = payment.GetPaymentAppDetails(PermitAppNo);
                    if (permitsList != null)
                    {
                        long amt = permitsList.Sum(pf => pf.Amount);
                    }
                    // Amounts already on the permit's fee rows are subtracted and each result
                    // clamped at 0, so overpayment never gives a negative balance; for example Fee
                    // 100 less 60 gives 40, and Surcharge 100 less 120 gives 0.
                    if (pmt != null)
                    {
                        amtFee = pmt.Sum(pf => pf.Permit_Fee);
                        amtSur = pmt.Sum(pf => pf.Surcharge_Fee);

                        Surcharge -= amtSur;
                        if (Surcharge < 0)
                        {
                            Surcharge = 0;
                        }
                        Fee = Fee - amtFee;
                        if (Fee < 0)
                        {
                            Fee = 0;
                        }

                        // Invoice and receipt numbers are joined with a comma and space, such as
                        // "12, 15": the K strings from rows with a permit fee above 0, the H
                        // strings from rows with a surcharge above 0, so a row with both appears
                        // in both.
                        foreach (BusinessLayer.BusinessEntities.Transporter.Permit pf in pmt)
                        {
                            if (pf.Permit_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(invNoK))
                                {
                                    invNoK = pf.Invoice_No.ToString();
                                }
                                else
                                {
                                    invNoK = invNoK + ", " + pf.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(receiptNoK))
                                {
                                    receiptNoK = pf.Receipt_No.ToString();
                                }
                                else
                                {
                                    receiptNoK = receiptNoK + ", " + pf.Receipt_No.ToString();
                                }
                            }

                            if (pf.Surcharge_Fee > 0)
                            {
                                if (string.IsNullOrEmpty(invNoH))
                                {
                                    invNoH = pf.Invoice_No.ToString();
                                }
                                else
                                {
                                    invNoH = invNoH + ", " + pf.Invoice_No.ToString();
                                }

                                if (string.IsNullOrEmpty(receiptNoH))
                                {
                                    receiptNoH = pf.Receipt_No.ToString();
                                }
                                else
                                {
                                    receiptNoH = receiptNoH + ", " + pf.Receipt_No.ToString();
                                }
                            }
                        }
                    }
                    decimal fullamt = amtFee + amtSur;
                    decimal annualamt = Fee + Surcharge;

                    // With less than 1 left across fee and surcharge, such as 0 after the clamps
                    // above, there is nothing to pay and the user returns to the dashboard.
                    if (annualamt < 1)
                    {
                        Response.Redirect("Dashboard.aspx");
                    }
                    try
                    {
                        permits.GetLastInsertedId();
                    }
                    catch
                    {
                    }

                }
            }
        }
        /// <summary>
        /// Sends the user to PermitFee.aspx for this permit, with the id passed through
        /// Utility.GetEncryptedData.
        /// </summary>
        protected void lnkCC_Click(object sender, EventArgs e)
        {
            Response.Redirect("PermitFee.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()));
        }
        /// <summary>
        /// Sends the user to CRDBOptions.aspx with the permit id and a type of Branch, each passed
        /// through Utility.GetEncryptedData.
        /// </summary>
        protected void lnkCRDB_Click(object sender, EventArgs e)
        {
            Response.Redirect("CRDBOptions.aspx?pID=" + Utility.GetEncryptedData(pID.ToString()) + "&type=" + Utility.GetEncryptedData("Branch"));
        }
        /// <summary>
        /// Both alert methods register under the same page type and key, and ScriptManager keeps
        /// only the first script registered with a given type and key, so on one request only the
        /// first call takes effect.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Same as Alert but stays on the current page after the alert is closed.
        /// </summary>
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Paired by index with numerals and ordered largest first, which ToRomanNumeral needs so
        /// that FindIndex picks the largest value that fits.
        /// </summary>
        public static List<string> romanNumerals = new List<string>
        {
            "M" ,"CM","D","CD","C","XC","L","XL","X","IX","V","IV","I"
        };

        public static List<int> numerals = new List<int>
        {
            1000,900,500,400,100,90,50,40,10,9,5,4,1
        };

        /// <summary>
        /// Each pass subtracts the largest listed value not above the remainder and appends its
        /// symbol; 1994 gives M (994 left), CM (94), XC (4), IV, so MCMXCIV. Zero or a negative
        /// number returns an empty string.
        /// </summary>
        public static string ToRomanNumeral(int number)
        {
            var roman = string.Empty;

            while (number > 0)
            {
                var index = numerals.FindIndex(x => x <= number);
                number -= numerals[index];
                roman += romanNumerals[index];
            }
            return roman;
        }
        /// <summary>
        /// Hashes the ASCII bytes of the text and returns the 16-byte digest as 32 uppercase hex
        /// characters; the ASCII encoder turns non-ASCII characters into question marks before
        /// hashing.
        /// </summary>
        public static string ConvertStringtoMD5(string strword)
        {
            MD5 md5 = MD5.Create();
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(strword);
            byte[] hash = md5.ComputeHash(inputBytes);


            return string.Join("", hash.Select(b => b.ToString("x2")).ToArray()).ToUpper();

        }
    }
}
