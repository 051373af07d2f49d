/*
 * Approves a permit application for payment and raises its bill. An employee who is not marked
 * Active may act only while the session status matches the application's current status. The
 * handler then computes the fees and converts them to local currency with a live exchange rate, or
 * with the last stored rate. It sends a signed XML bill request and keeps copies of the request
 * and reply on disk. Only after the reply is parsed does it record the comment, the status
 * changes, the fee references and the invoice, then return to the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Configuration;
using System.Web.Configuration;
using System.Web.Security.AntiXss;
using System.Net;
using System.Web.Script.Serialization;
using System.Net.Mail;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Xml;
using System.Text;
namespace PresentationLayer.Admin.Employee
{
    public partial class ViewComments_Old : System.Web.UI.Page
    {
        /// <summary>
        /// Runs the whole approval inside one try block, so any exception aborts the steps after it
        /// and its text is written to the page. Bill submission happens before every database
        /// write.
        /// </summary>
        protected void btnApprove_Click(object sender, EventArgs e)
        {
            // Nothing runs unless the page validators pass.
            if (Page.IsValid)
            {
                try
                {

                    AddComments com = new AddComments();
                    NewPermit np = new NewPermit();
                    ApplicationStatus ass = new ApplicationStatus();
                    UserDetails ud = new UserDetails();
                    Registration rr = new Registration();
                    Permit p = new Permit();
                    WeightTicketAxel wa = new WeightTicketAxel();
                    WeightTicketGVM wg = new WeightTicketGVM();
                    Invoice iv = new Invoice();
                    VehicleRegistration vr = new VehicleRegistration();
                    PermitAmount pa = new PermitAmount();
                    PermitDays pd = new PermitDays();
                    InvoiceDays id = new InvoiceDays();
                    DollarConversion dc1 = new DollarConversion();
                    S_SMTP smtp = new S_SMTP();
                    UserDetails u = new UserDetails();

                    String FName = "";
                    long status1 = 0;
                    // Session["Status"] must be present and hold an integer string, otherwise
                    // parsing throws and the outer catch reports it.
                    long status = Int32.Parse(Session["Status"].ToString());
                    // Uses the application's current status; if none is found, status1 stays 0 and
                    // cannot match a real session status.
                    NewPermit n = np.GetStatus(pID);
                    if (n != null)
                    {
                        status1 = n.StatusID;
                    }
                    else
                    { }
                    // Session["EID"] is parsed here from its string form, but later lines unbox it
                    // directly as long, so it must be stored as a long.
                    UserDetails u1 = u.GetAssignDetails(Int32.Parse(Session["EID"].ToString()));
                    if (u1 != null)
                    {
                        FName = u1.Emp_Status;

                        // Active employees skip the status check. InActive employees, any other
                        // value and missing details all redirect when the permit's status differs
                        // from the session's.
                        if (FName == "Active")
                        {
                        }
                        else if (FName == "InActive")
                        {
                            if (status1 != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                        else
                        {
                            if (status1 != status)
                            {
                                Response.Redirect("Dashboard.aspx");
                            }
                        }
                    }
                    else
                    {
                        if (status1 != status)
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                    }

                    // Every later step depends on these permit details; when they are missing the
                    // handler does nothing.
                    NewPermit ny = np.GePDetails(pID);
                    if (ny != null)
                    {
                        // The next invoice serial is the last stored id plus one. Any failure
                        // reading it falls back to the fixed starting number.
                        long Invoice_SNo = 0;
                        try
                        {
                            Invoice_SNo = iv.GetLastInsertedId() + 1;
                        }
                        catch (Exception ex)
                        {
                            Invoice_SNo = 2341201; //Starting number for Invoice 
                        }

                        NewPermit ad1 = np.GetAppNo(pID);
                        String aid1 = ad1.Permit_Application_No;
                        // An existing invoice for this application number sends the user back, so
                        // the same application is not billed twice.
                        if (iv.ValidateInvoice(aid1))
                        {
                            Response.Redirect("Dashboard.aspx");
                        }
                        else
                        { }
                        String registration_No = "";
                        // Joins all registration numbers with slashes; for example "A1" and "B2"
                        // give "A1/B2". A null list leaves the string empty.
                        List<VehicleRegistration> vlist = vr.GetReg(aid1);
                        if (vlist != null)
                        {
                            foreach (VehicleRegistration vr1 in vlist)
                            {
                                if (string.IsNullOrEmpty(registration_No))
                                {
                                    registration_No = vr1.Registration_No;
                                }
                                else
                                {
                                    registration_No = registration_No + "/" + vr1.Registration_No;
                                }


                            }

                        }
                        else
                        {

                        }




                        com.Emp_Detail_ID = (long)Session["EID"];
                        com.Application_No = ny.Application_No;
                        com.Transporter_ID = ny.Transporter_ID;
                        // The free-text comment is HTML-encoded before it is stored.
                        com.Comments = AntiXssEncoder.HtmlEncode(txtComments.Text, true);

                        com.FullName = Session["EFullName"].ToString();
                        desg = Session["Designation"].ToString();
                        NewPermit apd = np.GetStatus(pID);
                        if (apd != null)
                        {
                            designation = apd.Designation;
                        }
                        else
                        { }
                        // The acting employee's designation is compared with the designation on
                        // the application's current status.
                        result = String.Equals(desg, designation);

                        // The session designation is kept when the two designations match, or when
                        // the application is already at a payment or issue stage. Otherwise the
                        // comment is signed as "Acting" plus the stage's designation.
                        if (result == true)
                        {
                            com.Designation = Session["Designation"].ToString();
                        }
                        else if (designation == "Approved for Payment" || designation == "Issued Permit")
                        {
                            com.Designation = Session["Designation"].ToString();
                        }
                        else
                        {
                            com.Designation = "Acting " + apd.Designation;
                        }
                        Registration r1 = new Registration();
                        r1.GetRegDetails(ny.Transporter_ID);

                        Registration r = rr.GetRegDetails(ny.Transporter_ID);
                        AddComments ac1 = com.GetFullName_New("Approved for Payment", pID);
                        // Looks for the approver's name at the payment stage first, then falls
                        // back to the name recorded under "DSE".
                        if (ac1 == null)
                        {
                            ac1 = com.GetFullName("DSE", (int)pID);
                        }
                        string name = "";
                        // The bill payer is the transporter's name, or the contact person when
                        // that name is empty.
                        if (!string.IsNullOrEmpty(r.Transporter_Name))
                        {
                            name = r.Transporter_Name;
                        }
                        else
                        {
                            name = r.Contact_Person;
                        }
                        WeightTicketAxel sr = wa.GetSurchargeRate();
                        long so = sr.Surcharge_Rate;
                        WeightTicketGVM wd = wg.GetWeightNo(ny.Permit_Application_No);
                        long wo = wd.Weight_Ticket_SNo;

                        WeightTicketGVM wp = wg.GetPFee();
                        long po = wp.Permit_Fee;
                        WeightTicketAxel sf = wa.GetTotalSurcharge(wo);
                        decimal af = sf.Axel_GVM_Surcharge;
                        // The total axle/GVM surcharge is scaled by the surcharge rate. For
                        // example, a surcharge of 3 at rate 2 gives 6, and with a permit fee of
                        // 50, ft becomes 56.
                        af = af * so;
                        p.Permit_Application_No = ny.Permit_Application_No;
                        p.GetPermitFees();
                        long pfee = 0;
                        long sfee = 0;
                        decimal ft = (decimal)po + af;
                        // pfee is 0 here, so total equals ft, and the clamp only matters if ft is
                        // negative.
                        decimal total =ft-pfee;
                        if (total < 0)
                        {
                            total = 0;
                        }
                        // Records the serial numbers of the fee, surcharge and permit-days
                        // settings in effect, so the permit can be tied to them by the updates
                        // near the end.
                        PermitAmount pf = pa.GetVFee();
                        if (pf != null)
                        {
                            wg.PFee = pf.Permit_Fee_SNO;
                        }

                        Surcharge sur = sch.getSurcharge();
                        if (sur != null)
                        {
                            wg.PSurcharge = sur.Sno;
                        }

                        PermitDays pd3 = pd.GetVDays();
                        if (pd3 != null)
                        {
                            wg.PDays = pd3.SNO;
                        }

                        InvoiceDays id1 = id.GetVDays();
                        long days1 = 0;
                        // When no invoice-validity setting exists, both the stored reference and
                        // the bill's expiry use 10 days.
                        if (id1 != null)
                        {
                            wg.IEDays = id1.SNO;
                            days1 = id1.Valid_Days;
                        }
                        else
                        {
                            wg.IEDays = 10;
                            days1 = 10;

                        }

                        Decimal bot_value = 0;
                        DateTime exchange_Date = new DateTime();
/////////////////  Convert Dollar
                        try
                        {
                            // construct the request using the overall base URL and a specific endpoint

                            string url = "http://www.bot.go.tz/services/api/exrates";

                            // Fetches the current exchange rates as a JSON array and reads the
                            // first entry.
                            System.Net.WebRequest request = System.Net.WebRequest.Create(url);

                            request.Method = "GET";

                            WebResponse res = request.GetResponse();

                            Stream re = res.GetResponseStream();

                            StreamReader r2 = new StreamReader(re, System.Text.Encoding.UTF8);

                            string output = r2.ReadToEnd();
                            JArray obj1 = JArray.Parse(output);
                            string Date_time = obj1[0]["ExchangeDate"].ToString();
                            string buying = obj1[0]["SpotBuying"].ToString();
                            string mean = obj1[0]["Mean"].ToString();
                            string Selling = obj1[0]["SpotSelling"].ToString();
                            // The spot selling value is divided by 100 to get the rate used; for
                            // example, "250000" gives 2500.
                            bot_value = decimal.Parse(Selling)/100;
                            // A rate is saved only when no conversion is stored yet for that
                            // exchange date, so repeated approvals on one day add a single row.
                            if (!dc1.ValidateConversion(Date_time))
                            {
                                dc1.Exchange_Date = Date_time;
                                dc1.Mean = mean;
                                dc1.Spot_Buying = buying;
                                dc1.Spot_Selling = Selling;
                                
                                dc1.AddConversion(dc1);
                            }

                            exchange_Date = DateTime.Parse(Date_time);
                            
                        }
                        catch
                        {
                            // Any failure of the request or the parsing falls back to the newest
                            // stored conversion. If none exists, bot_value stays 0 and every local
                            // amount becomes 0.
                            DollarConversion dc2 = dc1.GetLatestConversion();
                            if (dc2 != null)
                            {
                                string d = dc2.Exchange_Date;
                                exchange_Date = DateTime.Parse(d);
                                bot_value = decimal.Parse(dc2.Spot_Selling)/100;
                                
                            }
                        }


                        // Local amount = foreign total × rate; for example, 56 × 2345.67 =
                        // 131357.52, which the casts below truncate to 131357.
                        decimal tlsh = ft * bot_value;

                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

                        // Builds the bill submission body as a string, using the permit
                        // application number as both the bill id and the item reference. Free-text
                        // values go through Utility.escapeXML so they cannot break the markup.
                        String req = "<gepgBillSubReq><BillHdr><SpCode>YOUR_SP_CODE</SpCode><RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";
                        req += "<BillId>" + ny.Permit_Application_No + "</BillId><SubSpCode>1001</SubSpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                        req += "<BillAmt>" +(long)tlsh + "</BillAmt><MiscAmt>0</MiscAmt>";
                        // The bill expires days1 days from now, formatted as yyyy-MM-ddTHH:mm:ss
                        // with no time zone.
                        req += "<BillExprDt>" + DateTime.Now.AddDays(days1).ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";
                        req += "<PyrId>" + Utility.escapeXML(name) + "</PyrId><PyrName>" + Utility.escapeXML(name) + "</PyrName><BillDesc>Bill Number" + ny.Permit_Application_No + "</BillDesc>";
                        req += "<BillGenDt>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>";
                        req += "<BillGenBy>" + Utility.escapeXML(Session["EFullName"].ToString()) + "</BillGenBy><BillApprBy>" + Utility.escapeXML(Session["EFullName"].ToString()) + "</BillApprBy>";
                        req += "<PyrCellNum>" + Utility.escapeXML(txtTP.Text.Trim()) + "</PyrCellNum><PyrEmail>" + Utility.escapeXML(r.Email_ID) + "</PyrEmail>";
                        req += "<Ccy>TZS</Ccy><BillEqvAmt>" +(long)tlsh + "</BillEqvAmt><RemFlag>true</RemFlag><BillPayOpt>3</BillPayOpt><BillItems><BillItem>";
                        req += "<BillItemRef>" + ny.Permit_Application_No + "</BillItemRef><UseItemRefOnPay>N</UseItemRefOnPay><BillItemAmt>" +(long)tlsh + "</BillItemAmt>";
                        req += "<BillItemEqvAmt>" + (long)tlsh + "</BillItemEqvAmt><BillItemMiscAmt>0</BillItemMiscAmt><GfsCode>142202580001</GfsCode>";
                        req += "</BillItem></BillItems></BillTrxInf></gepgBillSubReq>";
                        //Sign Function  
                        byte[] SignedByte = iv.Sign(req, "ALPS");
                        // The signature covers only the inner request text. It is Base64-encoded
                        // and placed as a sibling of the request inside the Gepg root.
                        String signature = Convert.ToBase64String(SignedByte);

                        //Declare xml
                        String body = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        body += "<Gepg>";
                        body += req;
                        body = body + "<gepgSignature>" + signature + "</gepgSignature>";
                        body += "</Gepg>";
                        List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

                        String filepath = string.Empty;

                        Random random = new Random();


                        string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        var stringBuildern = new StringBuilder();
                        // Picks six characters from 36 options to make a random file name shared
                        // by all three saved copies.
                        for (int i = 0; i < 6; i++)
                            stringBuildern.Append(chars[random.Next(chars.Length)]);

                        filepath = stringBuildern.ToString();

                        String subfilepath = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
                        // The three copies go under the configured FilePath. XML_Sub holds the
                        // header text plus the full body, XML_Sub1 the bare unsigned request, and
                        // XML_STA the service reply.
                        String subfilepath1 = subfilepath + "/XML_Sub/" + filepath + ".xml";
                        String subfilepath2 = subfilepath + "/XML_Sub1/" + filepath + ".xml";
                        String subfilepath3 = subfilepath + "/XML_STA/" + filepath + ".xml";

                        //Declare first half of http header  
                        String https = "Gepg-Com=default.sp.in Gepg-Code=YOUR_SP_CODE";

                        //appending the xml to first half of header
                        https = https + body;

                        //Create XML file for request
                        FileStream fs = null;
                        // A file is written only if that name does not exist yet, so on a name
                        // collision that copy is not saved.
                        if (!File.Exists(subfilepath1))
                        {
                            fs = File.Create(subfilepath1);
                            fs.Close();
                            File.WriteAllText(subfilepath1, https);
                        }

                        FileStream fs1 = null;
                        if (!File.Exists(subfilepath2))
                        {
                            fs1 = File.Create(subfilepath2);
                            fs1.Close();
                            File.WriteAllText(subfilepath2, req);
                        }


                        // Posts the signed XML with the service's routing headers.
                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://203.0.113.10/api/bill/sigqrequest");
                        XmlDocument doc = new XmlDocument();
                        // With no resolver set, parsing the reply does not fetch external DTDs or
                        // entities.
                        doc.XmlResolver = null;
                        httpWebRequest.Method = "POST";
                        httpWebRequest.ContentType = "application/xml";
                        httpWebRequest.Accept = "application/xml";

                        httpWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                        httpWebRequest.Headers["Gepg-Code"] = "YOUR_SP_CODE";

                        // The body is ASCII-encoded, so any non-ASCII character, such as in a
                        // payer name, is sent as '?'. ContentLength must be set before the request
                        // stream is opened.
                        byte[] data = Encoding.ASCII.GetBytes(body);
                        httpWebRequest.ContentLength = data.Length;

                        Stream stream = httpWebRequest.GetRequestStream();
                        stream.Write(data, 0, data.Length);
                        stream.Close();

                        HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                        StreamReader resStream = new StreamReader(response.GetResponseStream(), Encoding.Default);

                        string output1 = resStream.ReadToEnd();

                        doc.LoadXml(output1);
                        resStream.Close();
                        response.Close();

                        // Both nodes must be in the reply. SelectSingleNode returns null for a
                        // missing node, so .InnerText throws and the outer catch stops the handler
                        // before any database write.
                        String responseHeader = doc.SelectSingleNode("//TrxStsCode").InnerText;
                        String signatureres = doc.SelectSingleNode("//gepgSignature").InnerText;

                        FileStream fs2 = null;
                        if (!File.Exists(subfilepath3))
                        {
                            fs2 = File.Create(subfilepath3);
                            fs2.Close();
                            File.WriteAllText(subfilepath3, output1);
                        }

                        //<<GePG API End>>
                        
                        com.Status = "Approved for Payment";
                        // The stage is recorded as status id 4, "Approved for Payment", from "ADS"
                        // to "DSE".
                        com.Status_ID = 4;
                        com.Comments_Given = "DSE";
                        com.Comments_From = "ADS";
                        com.AuditBy = (long)Session["EID"];
                        com.InsertComments(com);

                        ass.Application_No = pID;
                        ass.Status = "Approved for Payment";
                        ass.Comments_From = dnation;
                        ass.AuditBy = (long)Session["EID"];
                        // Updates the application's status record; dnation supplies who the
                        // comments come from.
                        ass.UpdateComments(ass);
                        
                        np.Application_No = pID;
                        // The permit waits at "Waiting for Control No" until the bill service
                        // returns a control number.
                        np.Status = "Waiting for Control No";
                        np.UpdateStatus(np);

                        wg.Permit_Application_No = ny.Permit_Application_No;
                        // Links the permit application to the fee, surcharge, permit-days and
                        // invoice-days serials gathered above.
                        wg.UpdateFeeSur(wg);
                        wg.UpdateDays(wg);
                        wg.UpdateInvoiceDays(wg);
                        iv.SNO = Invoice_SNo;
                        iv.Permit_Application_No = ny.Permit_Application_No;
                        iv.Permit_Fee = po;
                        iv.Surcharge_Fee = af;
                        // Both paid parts are 0 here, so a new invoice starts unpaid. The foreign
                        // total, truncated local total, rate and exchange date are stored
                        // together.
                        iv.Paid_Fee = pfee + sfee;
                        iv.Total_Fee = (decimal)po + af;
                        iv.AuditBy = long.Parse(Session["EID"].ToString());
                        iv.Expired_Date = DateTime.Now.AddDays(days1);
                        iv.Total_Fee_Local = (long)tlsh;
                        iv.BOT = bot_value;
                        iv.Exchange_Date = exchange_Date;
                        iv.AddInvoice(iv);

                        Response.Redirect("Dashboard.aspx");
                    }
                    else
                    {

                    }
                }
                catch (Exception ex)
                {
                    // Writes the full exception text to the page rather than redirecting.
                    Response.Write(ex.ToString());
                }
            }
        }
    }
}
