/*
 * Lets an employee resend a bill to the GePG server set in GePGServer and ask it for a control
 * number. Page_Load checks the session role against the "Resend Control No" screen rights, and
 * those rights decide whether the search button shows. The button handler chains lookups from the
 * typed number to the invoice, permit, transporter and approving employee, then builds a
 * gepgBillSubReq XML body. It signs the body through Invoice.Sign, posts it and shows the returned
 * status code. Copies of the request and the response are saved under one random file name, and
 * the certificate helpers sign or check SHA1 RSA signatures using PFX files under CertificatePath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Net;
using System.Text;
using System.IO;
using System.Web.Configuration;
using System.Xml;
using BusinessLayer.BusinessEntities.Admin;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PresentationLayer.Admin.Employee
{
    public partial class SubGEPG : System.Web.UI.Page
    {
        /// <summary>
        /// These objects are only used to call lookup methods; a new page object is built for each
        /// request, so nothing here carries over between requests.
        /// </summary>
        NewPermit inv = new NewPermit();
        Invoice sin = new Invoice();
        Registration reg = new Registration();
        AddComments acc = new AddComments();
        UserDetails ud = new UserDetails();
        /// <summary>
        /// generateSignature sets this to the private key of the imported certificate, and it stays
        /// on the page object afterwards.
        /// </summary>
        private RSACryptoServiceProvider rsaCrypto;

        /// <summary>
        /// These paths are built from the CertificatePath app setting when the page object is
        /// created. The private store is used for signing and the public store is used by
        /// VerifyData.
        /// </summary>
        string privateStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitprivate.pfx";
        string publicStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/epermitpublic.pfx";
        string gepgPublicCertStorePath = WebConfigurationManager.AppSettings["CertificatePath"] + "/gepgpubliccertificate.pfx";
        String certPass = "CERTIFICATE_PASSWORD_PLACEHOLDER";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Check admin rights
            ARights arights1 = new ARights();
            string role = string.Empty;
            string main = string.Empty;
            // Response.Redirect(string) ends the request, so the ToString below is reached only
            // when a role is set.
            if (Session["RCODE"] == null)
                Response.Redirect("~/Default.aspx");
            role = Session["RCODE"].ToString();
            // GetScreen_EMP_Trans supplies the menu code for the role; when it returns null, main
            // stays empty and that empty code is still passed to GetScreen.
            ARights sub1 = arights1.GetScreen_EMP_Trans(role);
            if (sub1 != null)
            {
                main = sub1.MCode;
            }

            ARights arights = arights1.GetScreen(role, main, "Resend Control No");
            if (arights != null)
            {
                // A role with all four rights set to "N" is sent to Dashboard.aspx. Otherwise only
                // the Add right decides whether the search button is shown.
                if (arights.Add == "N" && arights.Update == "N" && arights.Delete == "N" && arights.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (arights.Add == "Y")
                {
                    this.btnSearch.Visible = true;
                }
                else
                {
                    this.btnSearch.Visible = false;
                }
            }

            // The header labels are filled only on first load; on postbacks they keep the values
            // held in view state.
            if (!Page.IsPostBack)
            {
                if (Session["Designation"] == null)
                    Response.Redirect("~/Default.aspx");
                lbldesi.Text = Session["Designation"].ToString() + " - ";
                Master.lbl_User = Session["EFullName"].ToString();

            }
        }

        /// <summary>
        /// Signs the UTF-8 bytes of the text: it imports the private PFX with certPass, hashes the
        /// bytes with SHA1, signs that hash with RSA and returns the result as Base64.
        /// </summary>
        public string generateSignature(string strUnsignedContent)
        {
            string strOut = String.Empty;
            try
            {
                X509Certificate2 CertObj = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                //Import the Private Key from file specifying the password. 
                CertObj.Import(privateStorePath, certPass, X509KeyStorageFlags.PersistKeySet);

                //Get the private Key associated with the certificate Object 
                rsaCrypto = (RSACryptoServiceProvider)CertObj.PrivateKey;

                // If the private key is missing this returns empty; if it is not an
                // RSACryptoServiceProvider, the cast throws and the catch also leaves the result
                // empty.
                if (rsaCrypto != null)
                {

                    //First convert the content to be send as part of the signed content to byte Array 
                    //Initialize SHA1 managed object to produce hash of the content to be send as part of the signed content.                                
                    SHA1Managed Sha1 = new SHA1Managed();

                    //Get the byte array of the input content 						
                    byte[] arSigning = Sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strUnsignedContent));

                    //Invoke the SignHash method of the private key for signing. 						
                    byte[] arSigned = rsaCrypto.SignHash(arSigning, CryptoConfig.MapNameToOID("SHA1"));

                    //Convert the signed content to Base64 String 
                    string strSigned = Convert.ToBase64String(arSigned);
                    strOut = strSigned;
                }
            }
            catch (Exception)
            {
            }
            // An empty string means no signature was made, whether the key was absent or any step
            // threw.
            return strOut;
        }

        /// <summary>
        /// Checks a Base64 RSA/SHA1 signature over the UTF-8 bytes of the content against the key
        /// in the public PFX. Any exception, such as malformed Base64 or an import failure, gives
        /// false.
        /// </summary>
        public bool VerifyData(string strContent, string strSignature)
        {
            try
            {
                UnicodeEncoding ByteConverter = new UnicodeEncoding();

                byte[] arContent = System.Text.Encoding.UTF8.GetBytes(strContent);
                byte[] signature = Convert.FromBase64String(strSignature);

                RSACryptoServiceProvider publicKey = null;
                X509Certificate2 CertPub = new System.Security.Cryptography.X509Certificates.X509Certificate2();
                //Import the Certificate file to be used for validating the signature password is required only for private key
                CertPub.Import(publicStorePath, certPass, X509KeyStorageFlags.PersistKeySet);
                //Verify the signature
                publicKey = (RSACryptoServiceProvider)CertPub.PublicKey.Key;

                SHA1Managed Hash = new SHA1Managed();
                byte[] hashedData = Hash.ComputeHash(arContent);
                if (publicKey.VerifyHash(hashedData, "SHA1", signature))
                    return true;
                 else
                    return false;
                 
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Checks a signature with the public key of the certificate file at certPath. It hashes
        /// the text as UTF-16 little-endian, so it matches only signatures made over that encoding;
        /// for example, "AB" becomes the bytes 41 00 42 00.
        /// </summary>
        private static bool Verify(string text, byte[] signature,string certPath)
        {
            X509Certificate2 cert = new X509Certificate2(certPath);

            RSACryptoServiceProvider Csp = (RSACryptoServiceProvider)cert.PublicKey.Key;
            SHA1Managed HashAlgorithm = new SHA1Managed();
            UnicodeEncoding ByteConverter = new UnicodeEncoding();
            byte[] DataToSign = ByteConverter.GetBytes(text);
            byte[] hashedData = HashAlgorithm.ComputeHash(DataToSign);

            return Csp.VerifyHash(hashedData, CryptoConfig.MapNameToOID("SHA1"), signature);
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                try
                {
                    // There are three outcomes. Only a number that passes ValidateCNTStatus is
                    // sent; otherwise a number that passes ValidateInvoice is reported as already
                    // having a control number, and any other number is reported as unknown.
                    if (sin.ValidateCNTStatus(txtSearch.Text.Trim()))
                    {

                        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

                        // The typed number gives the invoice (fee and dates) and the transaction
                        // record. Its Application_No then leads to the permit, and the permit's
                        // Transporter_ID leads to the payer registration.
                        Invoice invi = sin.GetIDetails_Service(txtSearch.Text.Trim());

                        NewPermit perm = inv.GetTID(txtSearch.Text.Trim());
                        var appNo = perm.Application_No;

                        NewPermit perm1 = inv.GePDetails(appNo);

                        Registration reg1 = reg.GetRegDetails(perm1.Transporter_ID);

                        string buyerName = "";
                        // Payer name falls back to the contact person when the transporter name is
                        // null or empty.
                        if (!string.IsNullOrEmpty(reg1.Transporter_Name))
                        {
                            buyerName = reg1.Transporter_Name;
                        }
                        else
                        {
                            buyerName = reg1.Contact_Person;
                        }

                        // First it looks for the comment "Approved for Payment" on the
                        // application, and then for a "DSE" comment. If both return null, the next
                        // line throws and the outer catch handles it.
                        AddComments acc1 = acc.GetFullName_New("Approved for Payment", appNo);
                        if (acc1 == null)
                        {
                            acc1 = acc.GetFullName("DSE", (int)appNo);
                        }

                        UserDetails ud1 = ud.GetEmpDetails(acc1.Emp_Detail_ID);

                        // The request is built by concatenation. BillId, BillDesc and BillItemRef
                        // all carry Permit_Application_No, and every amount field carries
                        // Total_Fee_Local, so the single bill item equals the whole bill.
                        string constructedString = "<gepgBillSubReq>" + "<BillHdr>" + "<SpCode>SP_CODE_PLACEHOLDER</SpCode>" + "<RtrRespFlg>true</RtrRespFlg>" + "</BillHdr>" + "<BillTrxInf>" + "<BillId>" + perm1.Permit_Application_No + "</BillId>" + "<SubSpCode>1001</SubSpCode>" + "<SpSysId>SP_SYS_ID_PLACEHOLDER</SpSysId>" + "<BillAmt>" + invi.Total_Fee_Local + "</BillAmt>" + "<MiscAmt>0</MiscAmt>";
                        // Dates are written in the sortable form yyyy-MM-ddTHH:mm:ss with no time
                        // zone.
                        constructedString = constructedString + "<BillExprDt>" + invi.Expired_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillExprDt>";
                        // The payer name and the employee name are passed through
                        // Utility.escapeXML; the employee fills both BillGenBy and BillApprBy.
                        constructedString = constructedString + "<PyrId>" + Utility.escapeXML(buyerName) + "</PyrId>" + "<PyrName>" + Utility.escapeXML(buyerName) + "</PyrName>" + "<BillDesc>Bill Number" + perm1.Permit_Application_No + "</BillDesc>" + "<BillGenDt>" + invi.Submit_Date.ToString("yyyy-MM-ddTHH:mm:ss") + "</BillGenDt>" + "<BillGenBy>" + Utility.escapeXML(ud1.Full_Name) + "</BillGenBy>" + "<BillApprBy>" + Utility.escapeXML(ud1.Full_Name) + "</BillApprBy>" + "<PyrCellNum>" + perm1.Trailer_No + "</PyrCellNum>" + "<PyrEmail>" + reg1.Email_ID + "</PyrEmail>";
                        constructedString = constructedString + "<Ccy>TZS</Ccy>" + "<BillEqvAmt>" + invi.Total_Fee_Local + "</BillEqvAmt>" + "<RemFlag>true</RemFlag>" + "<BillPayOpt>3</BillPayOpt>" + "<BillItems>" + "<BillItem>" + "<BillItemRef>" + perm1.Permit_Application_No + "</BillItemRef>" + "<UseItemRefOnPay>N</UseItemRefOnPay>" + "<BillItemAmt>" + invi.Total_Fee_Local + "</BillItemAmt>" + "<BillItemEqvAmt>" + invi.Total_Fee_Local + "</BillItemEqvAmt>" + "<BillItemMiscAmt>0</BillItemMiscAmt>" + "<GfsCode>142202580001</GfsCode>" + "</BillItem>" + "</BillItems>" + "</BillTrxInf>" + "</gepgBillSubReq>";

                        //-----Sign the message---------------
                        byte[] signedData = sin.Sign(constructedString, "ALPS");
                        // The signature covers constructedString exactly as built, so the wrapper
                        // below must embed that same string unchanged or the signature will not
                        // match it.
                        string StringBase64Signature = Convert.ToBase64String(signedData);
                       

                        //------Wrap the request and its signature-----
                        string signedMessage = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        // The Gepg root holds the request followed by its gepgSignature element.
                        signedMessage += "<Gepg>";
                        signedMessage += constructedString;
                        signedMessage = signedMessage + "<gepgSignature>" + StringBase64Signature + "</gepgSignature>";
                        signedMessage += "</Gepg>";

                        List<KeyValuePair<string, string>> ItemAttributes = new List<KeyValuePair<string, string>>();
                        string RandomString = string.Empty;
                        Random random = new Random();
                        // Six picks from 36 characters give 36^6 = 2,176,782,336 possible names;
                        // Random is seeded from the clock.
                        const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        var builder = new StringBuilder();
                        for (int i = 0; i < 6; i++)
                        {
                            builder.Append(chars[random.Next(chars.Length)]);
                        }
                        RandomString = builder.ToString();

                        string Filepath = WebConfigurationManager.AppSettings["FilePath"].ToString();
                        // The same random name is used in three folders, so the signed request,
                        // the unsigned body and the response can be matched to each other.
                        string xmlFiled = Filepath + "/XML_Sub/" + RandomString + ".xml";
                        string xmlFiled1 = Filepath + "/XML_Sub1/" + RandomString + ".xml";
                        string xmlFiled2 = Filepath + "/XML_STA/" + RandomString + ".xml";

                        FileStream fs = null;


                        // If a file with this name already exists, nothing is written and the
                        // older file is kept.
                        if (!File.Exists(xmlFiled))
                        {
                            // The using block closes the new empty file, so WriteAllText can open
                            // it again and fill it.
                            using (fs = File.Create(xmlFiled))
                            {

                            }

                            System.IO.File.WriteAllText(xmlFiled, signedMessage);
                            fs.Close();
                        }

                        FileStream fs1 = null;


                        if (!File.Exists(xmlFiled1))
                        {
                            using (fs1 = File.Create(xmlFiled1))
                            {

                            }

                            System.IO.File.WriteAllText(xmlFiled1, constructedString);
                            fs1.Close();
                        }

                        // The signed message is posted to the sigqrequest endpoint with XML
                        // content and accept types and the two Gepg headers.
                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigqrequest");
                        XmlDocument bankResponse = new XmlDocument();

                        httpWebRequest.Method = "POST";
                        httpWebRequest.ContentType = "application/xml";
                        httpWebRequest.Accept = "application/xml";
                        httpWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                        httpWebRequest.Headers["Gepg-Code"] = "SP_CODE_PLACEHOLDER";


                        //prepare xml data here
                        Byte[] myData1 = Encoding.ASCII.GetBytes(signedMessage);

                        // ASCII gives one byte per character, so the length matches the string
                        // length, and any character outside ASCII is sent as '?'.
                        httpWebRequest.ContentLength = myData1.Length;
                        Stream stOut = httpWebRequest.GetRequestStream();
                        stOut.Write(myData1, 0, myData1.Length);
                        stOut.Close();

                        //start listening for response 
                        HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();
                        // The response is decoded with the system's default ANSI code page before
                        // it is parsed as XML.
                        StreamReader strmReader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
                        string bResponse = strmReader.ReadToEnd();
                        bankResponse.LoadXml(bResponse);
                        strmReader.Close();
                        response.Close();

                        // If TrxStsCode is absent, SelectSingleNode returns null, the InnerText
                        // access throws, and the outer catch takes over.
                        String resp = bankResponse.SelectSingleNode("//TrxStsCode").InnerText;
                        String gepgSignature = bankResponse.SelectSingleNode("//gepgSignature").InnerText;

                        FileStream fs2 = null;


                        // The response is saved before its status is checked, so it is kept even
                        // when the code is not 7101.
                        if (!File.Exists(xmlFiled2))
                        {
                            using (fs2 = File.Create(xmlFiled2))
                            {

                            }

                            System.IO.File.WriteAllText(xmlFiled2, bResponse);
                            fs2.Close();
                        }

                        // Only the code 7101 is treated as success; any other code is shown in
                        // front of the failure message.
                        if (resp == "7101")
                        {
                            Alert1(this.Page, "Successfully Received Control No");
                        }
                        else
                        {
                            Alert1(this.Page, resp + ": Control No Not Received");
                        }

                    }
                    else if (sin.ValidateInvoice(txtSearch.Text.Trim()))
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
                    // The full text of any exception from the lookups, file writes or HTTP call is
                    // written into the page output.
                    Response.Write(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Shows the message and then sends the browser to CancelInvoice.aspx.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)

        {

            string script = "alert('" + message + "');window.location='CancelInvoice.aspx';";

            // Both alert helpers register under the key "ALPS" with the same page type, so only
            // the first registration in a request is emitted.
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }

        /// <summary>
        /// Shows the message and leaves the browser on this page.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)

        {

            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);

        }
        /// <summary>
        /// Gives typed access to the master page, which Page_Load uses to set lbl_User.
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
