/*
 * Lists records from inv1.GetControl in a paged grid and, for a chosen row, re-submits that
 * application's bill to the payment gateway set by the GePGServer setting, then reports whether a
 * control number came back. Page_Load checks the session and the screen rights before binding the
 * grid. lnkView_Click gathers invoice, permit, registration and approver data through the
 * business-layer helper fields, builds and signs the bill XML, and saves copies under FilePath. It
 * then posts the bill, logs the reply and shows an alert. The certificate methods sign and verify
 * with SHA-1 RSA keys loaded from the CertificatePath folder.
 */
using BusinessLayer.BusinessEntities;
using PresentationLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System.Data.SqlClient;
using System.Data;
using System.Net.Mime;
using BusinessLayer.BusinessEntities.Employee;
using System.Net.Configuration;
using BusinessLayer.Common;

namespace PresentationLayer.Admin.Employee
{
    public partial class ContN : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer objects kept for the page's lifetime and used only to call their lookup
        /// methods; inv1 feeds the grid and sin validates, loads and signs invoices.
        /// </summary>
        private Invoice inv1 = new Invoice();
        private NewPermit inv = new NewPermit();
        Invoice sin = new Invoice();
        Registration reg = new Registration();
        AddComments acc = new AddComments();
        UserDetails ud = new UserDetails();

        /// <summary>
        /// Certificate files are found by appending fixed file names to the CertificatePath app
        /// setting, so that setting must not end with a slash.
        /// </summary>
        private string privateStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitprivate.pfx";
        private string publicStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitpublic.pfx";
        private string gepgPublicCertStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/gepgpubliccertificate.pfx";
        /// <summary>
        /// One password opens both the private and the public certificate files.
        /// </summary>
        private string certPass = "YOUR_CERT_PASSWORD";
        /// <summary>
        /// Set by generateSignature to the private key of the last imported certificate.
        /// </summary>
        RSACryptoServiceProvider rsaCrypto;
        

        /// <summary>
        /// Runs on every request, including postbacks, so the session and rights checks are
        /// repeated before any event handler runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            // A missing Designation means no signed-in employee; Response.Redirect ends the
            // request here, so the RCODE and EFullName reads below are never reached.
            if (Session["Designation"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }

            ARights objRR = new ARights();
            string designation = string.Empty;
            string maincode = string.Empty;

            // The role code drives both rights lookups: first the menu code for this role, then
            // the rights on the "Resend Control No" screen within that menu.
            designation = Session["RCODE"].ToString();
            // MenuCode
            ARights _MC = objRR.GetScreen_EMP_Trans(designation);

            if (_MC != null)
            {
                maincode = _MC.MCode;            
            }

            // If no menu code was found, maincode stays empty and is still passed on.
            ARights rr = objRR.GetScreen(designation, maincode, "Resend Control No");

            if (rr != null)
            {
                // Access is denied only when all four rights are "N"; a null rights record lets
                // the user through.
                if (rr.Add == "N" && rr.Update == "N" && rr.Delete == "N" && rr.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
            }

            // The grid is bound only on the first load; postbacks keep it through view state.
            if (!Page.IsPostBack)
            {
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

                gvDept.DataSource = inv1.GetControl();
                gvDept.DataBind();
            }
        }
               

        /// <summary>
        /// Paging reloads the whole list from GetControl and binds it again at the new page index.
        /// </summary>
        protected void gvDept_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
             gvDept.PageIndex = e.NewPageIndex;

             gvDept.DataSource = inv1.GetControl();
             gvDept.DataBind();
        }

        /// <summary>
        /// Handles the link in a grid row: the row is found through the button's NamingContainer
        /// and its lblID label gives the id used in all lookups.
        /// </summary>
        protected void lnkView_Click(object sender, EventArgs e)
        {
            ApplicationStatus a = new ApplicationStatus();
            GridViewRow row = (GridViewRow)((LinkButton)sender).NamingContainer;
            Label user = (Label)row.FindControl("lblID");

            try
            {
                // Three outcomes. ValidateCNTStatus true means the bill is sent again. Otherwise
                // ValidateInvoice true means a control number already exists. Any other case means
                // the id is unknown.
                if (sin.ValidateCNTStatus(user.Text.Trim()))
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();

                    Invoice os = sin.GetIDetails_Service(user.Text.Trim());

                    // The id leads to an application number, and that number leads to the permit
                    // and its transporter registration.
                    NewPermit n1 = inv.GetTID(user.Text.Trim());

                    long appno = n1.Application_No;

                    NewPermit nn = inv.GePDetails(appno);

                    Registration rr = reg.GetRegDetails(nn.Transporter_ID);

                    string pname = "";

                    // The payer is the transporter name, or the contact person when the name is
                    // null or empty; it fills both PyrId and PyrName.
                    if (!(string.IsNullOrEmpty(rr.Transporter_Name)))
                    {
                        pname = rr.Transporter_Name;
                    }
                    else
                    {
                        pname = rr.Contact_Person;
                    }
                    
                    // The approver is the person who recorded "Approved for Payment"; if there is
                    // none, the "DSE" comment's author is used, with the number cast to int.
                    AddComments aa = acc.GetFullName_New("Approved for Payment", appno);

                    if (aa == null)
                    {
                         aa = acc.GetFullName("DSE", (int)appno);
                    }

                    UserDetails u1 = ud.GetEmpDetails(aa.Emp_Detail_ID);

                    // The bill body is built by plain string joining, so the element order below
                    // is the order sent. Only the free-text values pass through Utility.escapeXML.
                    string messageBody = "<gepgBillSubReq><BillHdr><SpCode>YOUR_SP_CODE</SpCode><RtrRespFlg>true</RtrRespFlg></BillHdr><BillTrxInf>";

                    messageBody = messageBody + "<BillId>" + nn.Permit_Application_No + "</BillId><SubSpCode>1001</SubSpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                    
                    messageBody = messageBody + "<BillAmt>" + os.Total_Fee_Local + "</BillAmt><MiscAmt>0</MiscAmt>";

                    string oper = messageBody;

                    // Dates are written as yyyy-MM-ddTHH:mm:ss, with no time zone.
                    string validity = oper + "<BillExprDt>" + os.Expired_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";

                    messageBody = validity + "<PyrId>" + Utility.escapeXML(pname) + "</PyrId><PyrName>" + Utility.escapeXML(pname) + "</PyrName><BillDesc>Bill Number" + nn.Permit_Application_No + "</BillDesc>";

                    string date = messageBody;
                    string gg = date + "<BillGenDt>" + os.Submit_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>";

                    // Bills marked as generated automatically name "Automatic Invoice" as
                    // generator and approver; otherwise the approver's full name is used.
                    if (acc.GetFullName_Automatic("Approved for Payment", appno))
                    {
                        messageBody =  gg + "<BillGenBy>" + Utility.escapeXML("Automatic Invoice") + "</BillGenBy><BillApprBy>" + Utility.escapeXML("Automatic Invoice") + "</BillApprBy>";
                    }
                           
                    else
                    {
                         messageBody = gg + "<BillGenBy>" + Utility.escapeXML(u1.Full_Name) + "</BillGenBy><BillApprBy>" + Utility.escapeXML(u1.Full_Name) + "</BillApprBy>";
                    }                   
                       

                    // The trailer number is sent in the payer cell number field.
                    messageBody = messageBody + "<PyrCellNum>" + Utility.escapeXML(nn.Trailer_No) + "</PyrCellNum><PyrEmail>" + Utility.escapeXML(rr.Email_ID) + "</PyrEmail>";

                    // The same local fee total fills BillAmt, BillEqvAmt, BillItemAmt and
                    // BillItemEqvAmt, with currency TZS.
                    messageBody = messageBody + "<Ccy>TZS</Ccy><BillEqvAmt>" + os.Total_Fee_Local + "</BillEqvAmt>";

                    messageBody = messageBody + "<RemFlag>true</RemFlag><BillPayOpt>3</BillPayOpt><BillItems><BillItem>";

                    messageBody = messageBody + "<BillItemRef>" + nn.Permit_Application_No + "</BillItemRef><UseItemRefOnPay>N</UseItemRefOnPay>";

                    messageBody = messageBody + "<BillItemAmt>" + os.Total_Fee_Local + "</BillItemAmt>";

                    messageBody = messageBody + "<BillItemEqvAmt>" + os.Total_Fee_Local + "</BillItemEqvAmt>";

                    messageBody = messageBody + "<BillItemMiscAmt>0</BillItemMiscAmt><GfsCode>142202580001</GfsCode>";

                    messageBody += "</BillItem></BillItems></BillTrxInf></gepgBillSubReq>";

                    // Only the inner gepgBillSubReq element is signed; the signature is then
                    // placed beside it inside the Gepg envelope.
                    byte[] data = sin.Sign(messageBody, "ALPS");
                    string str_Signature = Convert.ToBase64String(data);                 
                                 
                   string finalString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                    finalString += "<Gepg>";
                    finalString += messageBody;
                    finalString = finalString + "<gepgSignature>" + str_Signature + "</gepgSignature>";
                    finalString += "</Gepg>";                    
                                        
                    List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                    var random = new Random();
                    string results = string.Empty;
                    const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    var str_build = new StringBuilder();

                    // Six characters from a 36-character set give 36^6 = 2,176,782,336 possible
                    // names. The same name is reused for the signed request, the unsigned body and
                    // the reply, which ties the three saved files together.
                    for (int i = 0; i < 6; i++)
                    {
                        str_build.Append(chars[random.Next(chars.Length)]);
                    }
                    results = str_build.ToString();

                    string filepath = WebConfigurationManager.AppSettings["FilePath"].ToString();

                    string responsePath = filepath + "/XML_Sub/" + results + ".xml";

                    string requestPath = filepath + "/XML_Sub1/" + results + ".xml";

                    string requestPath1 = filepath + "/XML_STA/" + results + ".xml";

                    FileStream fs = null;

                    // A file that already exists under the chosen name is left as it is, and
                    // nothing new is saved for this request. The empty create followed by
                    // WriteAllText leaves the file holding the full signed envelope.
                    if (!File.Exists(responsePath))
                    {
                        using (fs = File.Create(responsePath))
                        {
                        }

                        File.WriteAllText(responsePath, finalString);
                        fs.Close();
                    }

                    FileStream fs1 = null;

                    // XML_Sub1 receives the unsigned body only.
                    if (!File.Exists(requestPath))
                    {
                        using (fs1 = File.Create(requestPath))
                        {
                        }

                        File.WriteAllText(requestPath, messageBody);
                        fs1.Close();
                    }
                    HttpWebRequest httpWebRequest2 = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");
                    XmlDocument xmlDocument2 = new XmlDocument();
                    // With XmlResolver set to null, the reply parser does not fetch external DTDs
                    // or entities.
                    xmlDocument2.XmlResolver = null;

                    httpWebRequest2.Method = "POST";
                    httpWebRequest2.ContentType = "application/xml";
                    httpWebRequest2.Accept = "application/xml";
                    // Gateway routing headers sent with each bill submission.
                    httpWebRequest2.Headers["Gepg-Com"] = "default.sp.in";
                    httpWebRequest2.Headers["Gepg-Code"] = "YOUR_SP_CODE";

                    // ContentLength must match the bytes actually written, so it is taken from the
                    // ASCII-encoded array. Any non-ASCII character becomes '?', and the signed
                    // text is then no longer the same as the text sent.
                    byte[] bytes2 = System.Text.Encoding.ASCII.GetBytes(finalString);

                    httpWebRequest2.ContentLength = (long)bytes2.Length;
                    Stream str = httpWebRequest2.GetRequestStream();
                    str.Write(bytes2, 0, bytes2.Length);
                    str.Close();

                    // GetResponse throws for error HTTP statuses; the outer catch then writes the
                    // exception to the page.
                    HttpWebResponse httpWebResponse2 = (HttpWebResponse)httpWebRequest2.GetResponse();


                    // The reply is decoded with the system default encoding before it is parsed.
                    StreamReader rr1 = new StreamReader(httpWebResponse2.GetResponseStream(), System.Text.Encoding.Default);
                    string str1 = rr1.ReadToEnd();
                    xmlDocument2.LoadXml(str1);
                    rr1.Close();
                    httpWebResponse2.Close();


                    // If either element is missing, SelectSingleNode returns null and the
                    // InnerText read throws into the outer catch.
                    string status = xmlDocument2.SelectSingleNode("//TrxStsCode").InnerText;

                    string signature = xmlDocument2.SelectSingleNode("//gepgSignature").InnerText;

                    FileStream fs2 = null;

                    // The raw reply is saved to XML_STA under the shared random name, again only
                    // when no file of that name exists.
                    if (!File.Exists(requestPath1))
                    {
                        using (fs2 = File.Create(requestPath1))
                        {
                        }

                        File.WriteAllText(requestPath1, str1);
                        fs2.Close();
                    }

                    // Only status "7101" counts as success. Alert then reloads ContN.aspx, while
                    // Alert1 leaves the page as it is and shows the code.
                    if (status == "7101")
                    {
                        Alert(this.Page, "Successfully Received Control No");
                    }
                    else
                    {
                        Alert1(this.Page, status + ": Control No Not Received");
                    }
                } 

                else if (sin.ValidateInvoice(user.Text.Trim()))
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

         /// <summary>
         /// Loads the private certificate and signs the SHA-1 hash of the text's UTF-8 bytes,
         /// returning the signature as Base64. Any exception, or a key that is not an
         /// RSACryptoServiceProvider, gives an empty string.
         /// </summary>
         public string generateSignature(string strUnsignedContent)
        {
            string strSignature = string.Empty;          
            try
            {
                X509Certificate2 xx = new X509Certificate2();
                // PersistKeySet keeps the imported private key in the key store after the
                // certificate object is gone.
                xx.Import(privateStorePath, certPass, X509KeyStorageFlags.PersistKeySet);
                rsaCrypto = (RSACryptoServiceProvider)xx.PrivateKey;

                if (rsaCrypto != null)
                {
                    SHA1Managed objhashalgo = new SHA1Managed();
                    byte[] hash = objhashalgo.ComputeHash(Encoding.UTF8.GetBytes(strUnsignedContent));
                    byte[] signature = rsaCrypto.SignHash(hash, CryptoConfig.MapNameToOID("SHA1"));
                    var result = Convert.ToBase64String(signature);
                    strSignature = result;
                }
            }
            catch (Exception exception)
            {
                
            }

            return strSignature;
        }

         /// <summary>
         /// Checks a Base64 SHA-1 RSA signature over the UTF-8 bytes of the text, using the public
         /// certificate file. Bad Base64, a failed import or a mismatch all return false.
         /// </summary>
         public bool VerifyData(string strContent, string strSignature)
         {
             try
             {
                 UnicodeEncoding objunicodeEncoder = new UnicodeEncoding();
                 byte[] content = Encoding.UTF8.GetBytes(strContent);
                 byte[] signature = Convert.FromBase64String(strSignature);
                 RSACryptoServiceProvider rsaCrypto = null;

                 X509Certificate2 certificate2 = new X509Certificate2();
                 certificate2.Import(publicStorePath, certPass, X509KeyStorageFlags.PersistKeySet);

                // PublicKey.Key must be an RSACryptoServiceProvider; any other key type makes the
                // cast throw, and the method returns false.
                rsaCrypto = (RSACryptoServiceProvider)certificate2.PublicKey.Key;

                 SHA1Managed objhashalgo = new SHA1Managed();
                 var hash = objhashalgo.ComputeHash(content);

                 if (rsaCrypto.VerifyHash(hash, "SHA1", signature))
                 {
                     return true;
                 }
                 
             }
             catch (Exception ee)
             {

             }

             return false;
         }

         /// <summary>
         /// Opens the certificate at certPath with no password and checks the signature against its
         /// public key.
         /// </summary>
         static bool Verify(string text, byte[] signature, string certPath)
         {
             // Load the certificate we'll use to verify the signature from a file
             X509Certificate2 cert = new X509Certificate2(certPath);
             // Get its associated CSP and public key
             RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key;

             // Hash the data and verify the signature
             SHA1Managed hashAlg = new SHA1Managed();
             // UnicodeEncoding hashes the text as UTF-16 little-endian, so this check succeeds
             // only for signatures made over those bytes, not over the UTF-8 bytes that
             // generateSignature hashes.
             UnicodeEncoding objunicodeEncoder = new UnicodeEncoding();
             byte[] data = objunicodeEncoder.GetBytes(text);
             var hash = hashAlg.ComputeHash(data);
             return csp.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA1"), signature);
         }

         protected void btnCancel_Click(object sender, EventArgs e)
         {
             Response.Redirect("Trans.aspx");
         }

        /// <summary>
        /// Both alert helpers register a startup script under the key "ALPS"; RegisterStartupScript
        /// ignores a second registration with the same type and key during one request.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            // The message is placed inside single quotes in the script, so a quote in the text
            // ends the string literal early.
            String script = "alert('" + message + "');window.location='ContN.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            String script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page, so Page_Load can set lbl_User.
        /// </summary>
        public Default1_custom Master
        {
            get
            {
                return (Default1_custom)base.Master;
            }
        }
    }
}
