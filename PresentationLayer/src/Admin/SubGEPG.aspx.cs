/*
 * Submits a bill for an entered application number to the server named by the GePGServer setting
 * and reports whether a control number was received. The click handler first checks the number's
 * status. It then collects invoice, permit, transporter and approver details, builds the bill XML,
 * signs it through Invoice.Sign, wraps it with the signature, saves copies, posts it and reads the
 * returned status code. The class also holds certificate-based SHA-1 RSA signing and verification
 * helpers; the click handler signs through Invoice.Sign instead.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;


//BusinessLayer
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.Common;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.IO;

using System.Net;



using System.Web.Configuration;
using BusinessLayer.BusinessEntities.Employee;

namespace PresentationLayer.Admin
{
    public class SubGEPG : System.Web.UI.Page
    {
        NewPermit inv = new NewPermit();
        Invoice sin = new Invoice();
        Registration reg = new Registration();

        AddComments acc = new AddComments();
        UserDetails ud = new UserDetails();

        /// <summary>
        /// rsaCrypto is set by generateSignature. The three store paths are built from the
        /// CertificatePath setting.
        /// </summary>
        private RSACryptoServiceProvider rsaCrypto;
        private string privateStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitprivate.pfx";
        private string publicStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitpublic.pfx";
        private string gepgPublicCertStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/gepgpubliccertificate.pfx";
        private string certPass = "CERT_PASSWORD_PLACEHOLDER";

        protected TextBox txtSearch;
        protected RequiredFieldValidator rfvSearch;
        protected Button btnSearch;

        public new Default1_admin Master
        {
            get
            {
                return (Default1_admin)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["AID"] == null)
                Response.Redirect("~/Default.aspx");
            if (!Page.IsPostBack)
            {
                if (Session["AID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }                
            }
        }

        /// <summary>
        /// Imports the private-store PFX with certPass and signs the SHA-1 hash of the UTF-8 bytes,
        /// returning the signature as Base64. It returns an empty string when the certificate has
        /// no private key or when anything throws, so callers must treat an empty result as a
        /// failure.
        /// </summary>
        public string generateSignature(string strUnsignedContent)
        {
            string strSignature = String.Empty;

            try
            {
                X509Certificate2 xcertTmp = new X509Certificate2();

                xcertTmp.Import(privateStorePath, certPass,
                  X509KeyStorageFlags.PersistKeySet);

                rsaCrypto = (RSACryptoServiceProvider)xcertTmp.PrivateKey;
                if (rsaCrypto != null)
                {
                    SHA1Managed sh = new SHA1Managed();
                    byte[] hashedDataBytes = sh.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strUnsignedContent));
                    byte[] val = rsaCrypto.SignHash(hashedDataBytes, CryptoConfig.MapNameToOID("SHA1"));
                    String result = Convert.ToBase64String(val);

                    strSignature = result;
                }
            }
            catch (Exception)
            {

            }
            return strSignature;
        }

        /// <summary>
        /// Checks a Base64 signature against the UTF-8 content using the public-store PFX. It
        /// returns false on a mismatch and also on any exception, such as invalid Base64 or an
        /// unreadable certificate file.
        /// </summary>
        public Boolean VerifyData(string strContent, string strSignature)
        {
            try
            {
                byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(strContent);
                byte[] signedBytes = Convert.FromBase64String(strSignature);

                RSACryptoServiceProvider rsaCryptofrmng = null;

                X509Certificate2 xcertTmp = new X509Certificate2();

                xcertTmp.Import(publicStorePath, certPass,
                  X509KeyStorageFlags.PersistKeySet);

                rsaCryptofrmng = (RSACryptoServiceProvider)xcertTmp.PublicKey.Key;

                SHA1Managed sh = new SHA1Managed();
                byte[] hashedDataBytes = sh.ComputeHash(dataBytes);

                if (rsaCryptofrmng.VerifyHash(hashedDataBytes, "SHA1", signedBytes))
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the other helpers, this hashes UTF-16 bytes (UnicodeEncoding), so it only accepts
        /// signatures made over UTF-16 text. It loads the certificate without a password, and its
        /// exceptions reach the caller.
        /// </summary>
        private static bool Verify(String text, byte[] signature, String certPath)
        {
            X509Certificate2 cert = new X509Certificate2(certPath);
            RSACryptoServiceProvider rsaCryptofrmng = (RSACryptoServiceProvider)cert.PublicKey.Key;
            SHA1Managed sh = new SHA1Managed();
            // Convert the string data to a byte array.
            byte[] bytData = new System.Text.UnicodeEncoding().GetBytes(text);
            byte[] hashedDataBytes = sh.ComputeHash(bytData);
            return rsaCryptofrmng.VerifyHash(hashedDataBytes, CryptoConfig.MapNameToOID("SHA1"), signature);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {

                    // The order of the checks matters. A number passing ValidateCNTStatus is
                    // submitted; otherwise an existing invoice means the control number was
                    // already received; otherwise the number is reported as unknown.
                    if (sin.ValidateCNTStatus(txtSearch.Text.Trim()))
                    {
                        Invoice val = sin.GetIDetails_Service(txtSearch.Text.Trim());

                        // The entered text is mapped to an application number, which then loads
                        // the permit. A null result at any step throws and ends in the catch
                        // below.
                        NewPermit obj2 = inv.GetTID(txtSearch.Text.Trim());
                        long id = obj2.Application_No;

                        NewPermit obj = inv.GePDetails(id);

                        Registration regObj = reg.GetRegDetails(obj.Transporter_ID);

                        string sname = "";

                        // The payer name is the transporter name, or the contact person when the
                        // name is empty. It fills both PyrId and PyrName.
                        if (!string.IsNullOrEmpty(regObj.Transporter_Name))
                        {
                            sname = regObj.Transporter_Name;
                        }
                        else
                        {
                            sname = regObj.Contact_Person;
                        }

                        // The approver comes from the "Approved for Payment" comment, with the
                        // "DSE" comment as the fallback. That fallback call narrows the id to int.
                        AddComments adobj = acc.GetFullName_New("Approved for Payment", id);

                        if (adobj == null)
                        {
                            adobj = acc.GetFullName("DSE", (int)id);
                        }

                        UserDetails ann_No = ud.GetEmpDetails(adobj.Emp_Detail_ID);

                        // The bill is built by concatenation in a fixed element order. Only the
                        // payer and user names pass through Utility.escapeXML; the other values
                        // are inserted as they stand. Dates use the pattern yyyy-MM-ddTHH:mm:ss,
                        // for example 2-digit month and day, then T and a 24-hour time.
                        string unsignResults = "<gepgBillSubReq><BillHdr><SpCode>SP_CODE_PLACEHOLDER</SpCode><RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";


                        unsignResults = unsignResults + "<BillId>" + obj.Permit_Application_No + "</BillId><SubSpCode>1001</SubSpCode><SpSysId>SP_SYS_ID_PLACEHOLDER</SpSysId>";
                        unsignResults = unsignResults + "<BillAmt>" + val.Total_Fee_Local + "</BillAmt><MiscAmt>0</MiscAmt>";

                        unsignResults = unsignResults + "<BillExprDt>" + val.Expired_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";
                        unsignResults = unsignResults + "<PyrId>" + Utility.escapeXML(sname) + "</PyrId><PyrName>" + Utility.escapeXML(sname) + "</PyrName><BillDesc>Bill Number" + obj.Permit_Application_No + "</BillDesc>";
                        unsignResults = unsignResults + "<BillGenDt>" + val.Submit_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>";

                        // When GetFullName_Automatic is true, both generator and approver are
                        // "Automatic Invoice". Otherwise both are the employee found through the
                        // approver comment, who is looked up in either case.
                        if (acc.GetFullName_Automatic("Approved for Payment", id))
                        {
                            unsignResults = unsignResults + "<BillGenBy>" + Utility.escapeXML("Automatic Invoice") + "</BillGenBy><BillApprBy>" + Utility.escapeXML("Automatic Invoice") + "</BillApprBy>";
                        }
                        else
                        {
                            unsignResults = unsignResults + "<BillGenBy>" + Utility.escapeXML(ann_No.Full_Name) + "</BillGenBy><BillApprBy>" + Utility.escapeXML(ann_No.Full_Name) + "</BillApprBy>";
                        }

                        unsignResults = unsignResults + "<PyrCellNum>" + obj.Trailer_No + "</PyrCellNum><PyrEmail>" + regObj.Email_ID + "</PyrEmail>";

                        unsignResults = unsignResults + "<Ccy>TZS</Ccy><BillEqvAmt>" + val.Total_Fee_Local + "</BillEqvAmt><RemFlag>true</RemFlag><BillPayOpt>3</BillPayOpt><BillItems><BillItem>";
                        unsignResults = unsignResults + "<BillItemRef>" + obj.Permit_Application_No + "</BillItemRef><UseItemRefOnPay>N</UseItemRefOnPay><BillItemAmt>" + val.Total_Fee_Local + "</BillItemAmt>";
                        unsignResults = unsignResults + "<BillItemEqvAmt>" + val.Total_Fee_Local + "</BillItemEqvAmt><BillItemMiscAmt>0</BillItemMiscAmt><GfsCode>142202580001</GfsCode>";
                        unsignResults = unsignResults + "</BillItem></BillItems></BillTrxInf></gepgBillSubReq>";

                        // The signature is computed over unsignResults, and that exact string is
                        // embedded below, so the signed and the sent content match.
                        byte[] val1 = sin.Sign(unsignResults, "ALPS");
                        string pp = Convert.ToBase64String(val1);

                        string result = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        result += "<Gepg>";
                        result += unsignResults;
                        result = result + "<gepgSignature>" + pp + "</gepgSignature>";
                        result += "</Gepg>";


                        string builder1 = string.Empty;
                        // The 6-character name, drawn from digits and capital letters, names three
                        // files: the signed request in XML_Sub, the unsigned bill in XML_Sub1 and
                        // the response in XML_STA.
                        Random random = new Random();

                        string input = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        var builder = new System.Text.StringBuilder();
                        for (int i = 0; i < 6; i++)
                        {
                            builder.Append(input[random.Next(input.Length)]);
                        }

                        builder1 = builder.ToString();
                        string path = WebConfigurationManager.AppSettings["FilePath"].ToString();
                        string dt = path + "/XML_Sub/" + builder1 + ".xml";
                        string dt1 = path + "/XML_Sub1/" + builder1 + ".xml";
                        string dt2 = path + "/XML_STA/" + builder1 + ".xml";
                        FileStream streamWriter = null;

                        // Each copy is written only if its file does not already exist; a name
                        // clash skips that copy.
                        if (!File.Exists(dt))
                        {
                            using (streamWriter = File.Create(dt)) { }
                            File.WriteAllText(dt, result);
                            streamWriter.Close();
                        }


                        FileStream streamWriter2 = null;

                        if (!File.Exists(dt1))
                        {
                            using (streamWriter2 = File.Create(dt1)) { }
                            File.WriteAllText(dt1, unsignResults);
                            streamWriter2.Close();
                        }

                        var gepgWebRequest = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");
                        var gepgxmlDocument = new XmlDocument();
                        gepgxmlDocument.XmlResolver = null;

                        gepgWebRequest.Method = "POST";
                        gepgWebRequest.ContentType = "application/xml";
                        gepgWebRequest.Accept = "application/xml";
                        gepgWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                        gepgWebRequest.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";

                        // The body is encoded as ASCII, so any non-ASCII characters in names or
                        // addresses are sent as '?'.
                        byte[] contentdata = System.Text.Encoding.ASCII.GetBytes(result);

                        gepgWebRequest.ContentLength = contentdata.Length;

                        //Write the paramaters to the webrequest
                        Stream requestWriter = gepgWebRequest.GetRequestStream();
                        requestWriter.Write(contentdata, 0, contentdata.Length);
                        requestWriter.Close();

                        HttpWebResponse gepgWebResponse = (HttpWebResponse)gepgWebRequest.GetResponse();
                        StreamReader gepgReader = new StreamReader(gepgWebResponse.GetResponseStream(), System.Text.Encoding.Default);

                        string gepgResponsestring = gepgReader.ReadToEnd();

                        gepgxmlDocument.LoadXml(gepgResponsestring);

                        gepgReader.Close();
                        gepgWebResponse.Close();
                        // If either node is missing from the response, InnerText throws and the
                        // catch writes the exception text into the page.
                        string m = gepgxmlDocument.SelectSingleNode("//TrxStsCode").InnerText;
                        string m1 = gepgxmlDocument.SelectSingleNode("//gepgSignature").InnerText;


                        FileStream streamWriter1 = null;

                        // The raw response is saved after it has been parsed.
                        if (!File.Exists(dt2))
                        {
                            using (streamWriter1 = File.Create(dt2)) { }
                            File.WriteAllText(dt2, gepgResponsestring);
                            streamWriter1.Close();
                        }

                        // Only status 7101 produces the success message. Any other code is shown
                        // together with the failure text.
                        if (m == "7101")
                        {
                            Alert1(this.Page, "Successfully Received Control No");
                        }
                        else
                        {
                            Alert1(this.Page, m + ": Control No Not Received");
                        }
                    }
                    else  if (sin.ValidateInvoice(txtSearch.Text.Trim()))
                    {
                        Alert1(this.Page, "Control No Already Received");
                        
                    }
                    else
                    {
                        Alert1(this.Page, "Application no does not exist");
                    }

                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Shows the message and then sends the browser to CancelInvoice.aspx. The click handler
        /// uses Alert1, which does not redirect.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');window.location='CancelInvoice.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(Page page, string message)
        {
            string script = "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }



    }
}
