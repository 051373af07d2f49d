/*
 * Handles the approve-for-payment button for one permit application. It first checks the
 * employee's status and the permit's status, and stops if an invoice already exists for the
 * application. It then prices the permit: the base fee plus the axle/GVM surcharge times the
 * surcharge rate, converted with the latest spot selling rate. From that it builds a signed bill
 * request, saves copies to disk, posts it to the server named by the GePGServer app setting and
 * saves the reply. Only after the post succeeds does it write the comment, the application and
 * permit statuses, the fee and day references and an invoice row, and then it returns to the
 * dashboard.
 */
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Linq;

namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments : System.Web.UI.Page
    {
        /// <summary>
        /// All the work sits inside one try block, so a failed lookup, parse, HTTP call or XML read
        /// ends in the single alert in the catch.
        /// </summary>
        protected void btnApprove_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    AddComments ComObj = new AddComments();
                    NewPermit Proc_NewPermit = new NewPermit();
                    ApplicationStatus appObj = new ApplicationStatus();
                    UserDetails Proc_AssignedDetails = new UserDetails();
                    DollarConversion DollObj = new DollarConversion();
                    Registration tranDetObj = new Registration();
                    BusinessLayer.BusinessEntities.Transporter.Permit perObj = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    WeightTicketAxel washObj = new WeightTicketAxel();
                    WeightTicketGVM gvmObj = new WeightTicketGVM();
                    Invoice InvoiceObj = new Invoice();
                    VehicleRegistration vehObj = new VehicleRegistration();
                    PermitAmount amountObj = new PermitAmount();
                    PermitDays daysObj = new PermitDays();
                    InvoiceDays inDaysObj = new InvoiceDays();
                    S_SMTP s_smtp = new S_SMTP();
                    UserDetails Proc_userDetails = new UserDetails();
                    string empStatus = "";
                    long statusId = 0;
                    // The session status is parsed from its string form, so a missing or
                    // non-numeric Session["Status"] throws and falls to the catch.
                    long sysStatusId = int.Parse(Session["Status"].ToString());

                    // statusId stays 0 when no status row comes back, so it can then only match a
                    // session status of 0.
                    NewPermit NewProc_NewPermit = Proc_NewPermit.GetStatus(pID);
                    if (NewProc_NewPermit != null)
                    {
                        statusId = NewProc_NewPermit.StatusID;
                    }

                    // An employee who is not "Active" (including "InActive", any other value or no
                    // record at all) is sent to the dashboard unless the permit's status equals
                    // the session status; an "Active" employee always continues.
                    UserDetails Proc_UserDetails = Proc_userDetails.GetAssignDetails(int.Parse(Session["EID"].ToString()));
                    if (Proc_UserDetails != null)
                    {
                        empStatus = Proc_UserDetails.Emp_Status;
                        if (empStatus == "InActive")
                        {
                            if (statusId != sysStatusId)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else if (empStatus != "Active")
                        {
                            if (statusId != sysStatusId)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }

                    }
                    else
                    {
                        if (statusId != sysStatusId)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    NewPermit Proc_Get = Proc_NewPermit.GePDetails(pID);//gets the permit details based on the application number

                    // When no permit details are found, nothing is billed or written and the
                    // handler simply ends without a redirect.
                    if (Proc_Get != null)
                    {
                        NewPermit NewProc_Get = Proc_NewPermit.GetAppNo((int)pID);
                        String permitapp = NewProc_Get.Permit_Application_No;

                        // When ValidateInvoice returns true for this application number, the user
                        // is redirected before any bill is built, so a second request is not sent
                        // for the same application.
                        if (InvoiceObj.ValidateInvoice(permitapp))
                        {
                            Response.Redirect("Dashboard.aspx");
                        }

                        // Registration numbers are joined with "/", for example "T1" and "T2"
                        // become "T1/T2"; an empty or null list leaves it empty.
                        String regno = "";
                        List<VehicleRegistration> vehReg = vehObj.GetReg(permitapp);
                        if (vehReg != null)
                        {
                            foreach (VehicleRegistration managedVeh in vehReg)
                            {
                                if (String.IsNullOrEmpty(regno))
                                {
                                    regno = managedVeh.Registration_No;
                                }
                                else
                                {
                                    regno = regno + "/" + managedVeh.Registration_No;
                                }
                            }


                        }

                        // Session["EID"] is unboxed directly to long here, while earlier it is
                        // parsed from its string, so the session must hold a boxed long for this
                        // cast to succeed.
                        ComObj.Emp_Detail_ID = (long)Session["EID"];
                        ComObj.Application_No = Proc_Get.Application_No;
                        ComObj.Transporter_ID = Proc_Get.Transporter_ID;
                        // The free-text comment is HTML-encoded, with named entities, before it is
                        // stored.
                        ComObj.Comments = System.Web.Security.AntiXss.AntiXssEncoder.HtmlEncode(txtComments.Text, true);
                        ComObj.FullName = Session["EFullName"].ToString();
                        desg = Session["Designation"].ToString();

                        //gets the latest designation
                        NewPermit stObj = Proc_NewPermit.GetStatus((int)pID);
                        if (stObj != null)
                        {
                            designation = stObj.Designation;
                        }



                        // The session designation is kept when it matches the permit's latest
                        // designation, or when that designation is "Approved for Payment" or
                        // "Issued Permit". Otherwise the comment is marked as acting, for example
                        // a latest designation of "DSE" gives "Acting DSE".
                        result = string.Equals(desg, designation);

                        if (result)
                        {
                            ComObj.Designation = Session["Designation"].ToString();

                        }
                        else if (designation == "Approved for Payment")
                        {
                            ComObj.Designation = Session["Designation"].ToString();

                        }
                        else if (designation == "Issued Permit")
                        {

                            ComObj.Designation = Session["Designation"].ToString();

                        }
                        else
                        {
                            ComObj.Designation = "Acting " + stObj.Designation;
                        }

                        Registration regObj = new Registration();
                        regObj.GetRegDetails(Proc_Get.Transporter_ID);

                        Registration RegProc_Get = tranDetObj.GetRegDetails(Proc_Get.Transporter_ID);
                        // The commenter name is looked up under "Approved for Payment" first, with
                        // "DSE" as the fallback key.
                        AddComments comObj = ComObj.GetFullName_New("Approved for Payment", pID);

                        if (comObj == null)
                        {
                            comObj = ComObj.GetFullName("DSE", (int)pID);
                        }

                        // The payer name on the bill is the transporter name, or the contact
                        // person when the name is null or empty.
                        string tranName = "";
                        if (!String.IsNullOrEmpty(RegProc_Get.Transporter_Name))
                        {
                            tranName = RegProc_Get.Transporter_Name;
                        }
                        else
                        {
                            tranName = RegProc_Get.Contact_Person;
                        }

                        WeightTicketAxel wash = washObj.GetSurchargeRate();
                        long surchargerate = wash.Surcharge_Rate;

                        // The weight ticket number found for this permit application selects which
                        // axle/GVM surcharge total is read next.
                        WeightTicketGVM wGVM = gvmObj.GetWeightNo(Proc_Get.Permit_Application_No);
                        long WNo = wGVM.Weight_Ticket_SNo;

                        WeightTicketGVM Fee = gvmObj.GetPFee();
                        long fee = Fee.Permit_Fee;


                        WeightTicketAxel tSurcharge = washObj.GetTotalSurcharge(WNo);
                        decimal totalsurcharge = tSurcharge.Axel_GVM_Surcharge;
                        // The stored surcharge is scaled by the rate, for example a surcharge of
                        // 150 at rate 2 gives 300.
                        totalsurcharge = totalsurcharge * surchargerate;



                        perObj.Permit_Application_No = Proc_Get.Permit_Application_No;
                        perObj.GetPermitFees();

                        long AssessmentFee = 0;
                        long ForeignCurrency = 0;
                        decimal foreigntotal = 0;
                        // The total is the fee plus the scaled surcharge, for example 200 + 300 =
                        // 500. AssessmentFee is 0, so foreigntotal equals the total, floored at 0.
                        decimal TotalPermit = (decimal)fee + totalsurcharge;
                        foreigntotal = (TotalPermit) - AssessmentFee;
                        if (foreigntotal < 0)
                        {
                            foreigntotal = 0;
                        }


                        // gvmObj gathers the serial numbers of the current fee, surcharge,
                        // permit-days and invoice-days settings. UpdateFeeSur, UpdateDays and
                        // UpdateInvoiceDays store them later, after the gateway reply.
                        PermitAmount vfeeObj = amountObj.GetVFee();
                        if (vfeeObj != null)
                        {
                            gvmObj.PFee = vfeeObj.Permit_Fee_SNO;
                        }


                        Surcharge scObj = sch.getSurcharge();
                        if (scObj != null)
                        {
                            gvmObj.PSurcharge = scObj.Sno;
                        }

                        PermitDays DaysObj = daysObj.GetVDays();
                        if (DaysObj != null)
                        {
                            gvmObj.PDays = DaysObj.SNO;
                        }

                        InvoiceDays InDaysObj = inDaysObj.GetVDays();
                        long idays = 0;
                        if (InDaysObj != null)
                        {
                            gvmObj.IEDays = InDaysObj.SNO;
                            idays = InDaysObj.Valid_Days;
                        }
                        else
                        {
                            // Without an invoice-days setting, both the stored reference and the
                            // bill expiry fall back to 10 days.
                            gvmObj.IEDays = 10;
                            idays = 10;
                        }
                        decimal dollarcon = 0;
                        DateTime paymentDate = new DateTime();
                        decimal localcon = 0;

                        // With no conversion row, the rate stays 0, so the local amount is 0 and
                        // paymentDate keeps the default DateTime.
                        DollarConversion dollprocObj = DollObj.GetLatestConversion();
                        if (dollprocObj != null)
                        {
                            DateTime exDate = Convert.ToDateTime(dollprocObj.Exchange_Date);
                            paymentDate = dollprocObj.Payment_Date;
                            // Spot_Selling is a string parsed with the current culture; a value
                            // that does not parse throws and ends in the catch.
                            dollarcon = decimal.Parse(dollprocObj.Spot_Selling);
                        }

                        // The local amount is the total times the rate, for example 500 × 2300 =
                        // 1,150,000. The later (long) casts drop any fraction.
                        localcon = TotalPermit * dollarcon;

                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        // The bill is built by string concatenation. Names, e-mail and phone go
                        // through Utility.escapeXML, while the application number and the amounts
                        // are inserted as they are. The same truncated local amount fills BillAmt,
                        // BillEqvAmt, BillItemAmt and BillItemEqvAmt, and the expiry is now plus
                        // idays.
                        string contents = "<gepgBillSubReq><BillHdr><SpCode>SP_CODE_PLACEHOLDER</SpCode>";
                        contents = contents + "<RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";
                        contents = contents + "<BillId>" + Proc_Get.Permit_Application_No + "</BillId>";
                        contents = contents + "<SubSpCode>1001</SubSpCode><SpSysId>SP_SYS_ID_PLACEHOLDER</SpSysId>";
                        contents = contents + "<BillAmt>" + (long)localcon + "</BillAmt>";
                        contents = contents + "<MiscAmt>0</MiscAmt>";
                        contents = contents + "<BillExprDt>" + DateTime.Now.AddDays(idays).ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";
                        contents = contents + "<PyrId>" + BusinessLayer.Common.Utility.escapeXML(tranName) + "</PyrId>";
                        contents = contents + "<PyrName>" + BusinessLayer.Common.Utility.escapeXML(tranName) + "</PyrName>";
                        contents = contents + "<BillDesc>Bill Number" + Proc_Get.Permit_Application_No + "</BillDesc>";
                        contents = contents + "<BillGenDt>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>";
                        contents = contents + "<BillGenBy>" + BusinessLayer.Common.Utility.escapeXML(Session["EFullName"].ToString()) + "</BillGenBy>";
                        contents = contents + "<BillApprBy>" + BusinessLayer.Common.Utility.escapeXML(Session["EFullName"].ToString()) + "</BillApprBy>";
                        contents = contents + "<PyrCellNum>" + BusinessLayer.Common.Utility.escapeXML(txtTP.Text.Trim()) + "</PyrCellNum>";
                        contents = contents + "<PyrEmail>" + BusinessLayer.Common.Utility.escapeXML(RegProc_Get.Email_ID) + "</PyrEmail>";
                        contents = contents + "<Ccy>TZS</Ccy><BillEqvAmt>" + (long)localcon + "</BillEqvAmt>";
                        contents = contents + "<RemFlag>true</RemFlag><BillPayOpt>3</BillPayOpt><BillItems><BillItem>";
                        contents = contents + "<BillItemRef>" + Proc_Get.Permit_Application_No + "</BillItemRef>";
                        contents = contents + "<UseItemRefOnPay>N</UseItemRefOnPay>";
                        contents = contents + "<BillItemAmt>" + (long)localcon + "</BillItemAmt>";
                        contents = contents + "<BillItemEqvAmt>" + (long)localcon + "</BillItemEqvAmt>";
                        contents = contents + "<BillItemMiscAmt>0</BillItemMiscAmt><GfsCode>142202580001</GfsCode>";
                        contents = contents + "</BillItem></BillItems></BillTrxInf></gepgBillSubReq>";

                        // The signature covers exactly the gepgBillSubReq text in contents, which
                        // is why contents is not changed afterwards and is placed unaltered beside
                        // gepgSignature inside the Gepg root.
                        byte[] signedDataBytes = InvoiceObj.Sign(contents, "ALPS");

                        // base64 Signature values
                        string signature = Convert.ToBase64String(signedDataBytes);
                        //Append MSG
                        string gepgMsg = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        gepgMsg += "<Gepg>";
                        gepgMsg += contents;
                        gepgMsg = gepgMsg + "<gepgSignature>" + signature + "</gepgSignature>";
                        gepgMsg += "</Gepg>";

                        List<KeyValuePair<string, string>> nvc = new List<KeyValuePair<string, string>>();

                        // One six-character name from 36 possible characters is shared by all
                        // three saved files, so a request, its unsigned body and its reply can be
                        // matched by file name.
                        string randomName = string.Empty;
                        Random random = new Random();
                        String alphaNumericCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        StringBuilder builder = new StringBuilder();

                        for (int i = 0; i < 6; i++)
                            builder.Append(alphaNumericCharacters[random.Next(alphaNumericCharacters.Length)]);


                        randomName = builder.ToString();
                        String pthToSaveSub = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
                        String fileName = pthToSaveSub + "/XML_Sub/" + randomName + ".xml";
                        String fileName1 = pthToSaveSub + "/XML_Sub1/" + randomName + ".xml";
                        String fileName2 = pthToSaveSub + "/XML_STA/" + randomName + ".xml";
                        // The XML_Sub copy holds the gateway header values followed by the full
                        // signed message, while XML_Sub1 receives only the unsigned contents.
                        string value = "Gepg-Com=default.sp.in Gepg-Code=SP_CODE_PLACEHOLDER";
                        value += gepgMsg;

                        FileStream fs1 = null;
                        // Each file is written only when its name is not already present, so a
                        // repeated random name leaves the earlier file as it was.
                        if (!File.Exists(fileName))
                        {
                            // File.Create inside the empty using block just creates and closes the
                            // file; WriteAllText then replaces its contents.
                            using (fs1 = File.Create(fileName)) { }

                            File.WriteAllText(fileName, value);


                            fs1.Close();
                        }
                        FileStream fs2 = null;
                        if (!File.Exists(fileName1))
                        {
                            using (fs2 = File.Create(fileName1)) { }

                            File.WriteAllText(fileName1, contents);

                            fs2.Close();
                        }

                        // Create a request using a URL that can receive a post.
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");

                        XmlDocument doc = new XmlDocument();
                        // The Gepg-Com and Gepg-Code headers repeat the values written as the
                        // prefix of the XML_Sub copy.
                        request.Method = "POST"; // Post method    
                        request.ContentType = "application/xml";  // content type
                        request.Accept = "application/xml";
                        request.Headers["Gepg-Com"] = "default.sp.in";
                        request.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";

                        // Encode the XML string into a byte array.
                        byte[] arrR = System.Text.Encoding.ASCII.GetBytes(gepgMsg);

                        // Set the ContentLength property of the WebRequest.
                        request.ContentLength = arrR.Length;

                        Stream streamOut = request.GetRequestStream();
                        streamOut.Write(arrR, 0, arrR.Length);
                        streamOut.Close();

                        // GetResponse throws on an error status or a network failure, and because
                        // that happens before any database write, the catch is reached with only
                        // the saved request files left behind.
                        HttpWebResponse objResponse_new = (HttpWebResponse)request.GetResponse();
                        StreamReader objStreamReader_new = new StreamReader(objResponse_new.GetResponseStream(), System.Text.Encoding.Default);
                        string strOutput_new = objStreamReader_new.ReadToEnd();
                        doc.LoadXml(strOutput_new);
                        objStreamReader_new.Close();
                        objResponse_new.Close();


                        // SelectSingleNode returns null when the element is absent, so a reply
                        // without TrxStsCode or gepgSignature throws on InnerText and goes to the
                        // catch.
                        string control = doc.SelectSingleNode("//TrxStsCode").InnerText;
                        string msg = doc.SelectSingleNode("//gepgSignature").InnerText;

                        FileStream fs3 = null;
                        // The raw reply is stored in XML_STA under the same random name as the
                        // request files.
                        if (!File.Exists(fileName2))
                        {
                            using (fs3 = File.Create(fileName2)) { }

                            File.WriteAllText(fileName2, strOutput_new);

                            fs3.Close();
                        }



                        // The comment records the move to status 4, "Approved for Payment", with
                        // "ADS" as the sender and "DSE" as the recipient.
                        ComObj.Status = "Approved for Payment";
                        ComObj.Status_ID = 4;
                        ComObj.Comments_Given = "DSE";
                        ComObj.Comments_From = "ADS";
                        ComObj.AuditBy = (long)Session["EID"];


                        ComObj.InsertComments(ComObj);


                        // The application's status is updated with the value in dnation as
                        // Comments_From.
                        appObj.Application_No = pID;
                        appObj.Status = "Approved for Payment";
                        appObj.Comments_From = dnation;
                        appObj.AuditBy = (long)Session["EID"];


                        appObj.UpdateComments(appObj);

                        // The permit then waits for a control number, so it is not shown as
                        // payable yet.
                        Proc_NewPermit.Application_No = pID;
                        Proc_NewPermit.Status = "Waiting for Control No";
                        Proc_NewPermit.UpdateStatus(Proc_NewPermit);

                        gvmObj.Permit_Application_No = Proc_Get.Permit_Application_No;
                        gvmObj.UpdateFeeSur(gvmObj);

                        gvmObj.UpdateDays(gvmObj);

                        gvmObj.UpdateInvoiceDays(gvmObj);

                        // The invoice serial is the last inserted id plus one; if that lookup
                        // throws, a fixed starting value is used instead.
                        long SNO = 0;
                        try
                        {
                            SNO = InvoiceObj.GetLastInsertedId() + 1;
                        }
                        catch
                        {
                            SNO = 2341201;
                        }
                        InvoiceObj.SNO = SNO;
                        InvoiceObj.Permit_Application_No = Proc_Get.Permit_Application_No;

                        // The invoice keeps both amounts: Total_Fee in the foreign currency and
                        // Total_Fee_Local truncated. Paid_Fee is 0 + 0 = 0. BOT stores the rate,
                        // and Exchange_Date takes the conversion's Payment_Date rather than its
                        // Exchange_Date.
                        InvoiceObj.Permit_Fee = fee;
                        InvoiceObj.Surcharge_Fee = totalsurcharge;
                        InvoiceObj.Paid_Fee = AssessmentFee + ForeignCurrency;
                        InvoiceObj.Total_Fee = TotalPermit;
                        InvoiceObj.AuditBy = long.Parse(Session["EID"].ToString());
                        // This expiry reads DateTime.Now again, so it can differ slightly from the
                        // BillExprDt sent in the bill.
                        InvoiceObj.Expired_Date = DateTime.Now.AddDays(idays);
                        InvoiceObj.Total_Fee_Local = (long)localcon;
                        InvoiceObj.BOT = dollarcon;
                        InvoiceObj.Exchange_Date = paymentDate;

                        InvoiceObj.AddInvoice(InvoiceObj);

                        // The redirect comes only after every database write has run.
                        Response.Redirect("Dashboard.aspx");

                    }
                }

                catch
                {
                    // The same message appears for any failure, whether network, parsing or
                    // database, and steps completed before the failure stay in place.
                    Alert1(this, "GEPG network issue, Please contact administrator");
                }
            }
        }
    }
}
