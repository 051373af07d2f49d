/*
 * Lets a signed-in employee cancel an invoice by bill id through an external gateway, then mark it
 * cancelled locally. Page_Load reads the user's rights for the "Cancel Invoice" screen from
 * Session["RCODE"] on every request and keeps them in the permission field, which btnSearch_Click
 * checks again before it acts. The click handler checks the invoice with ValidateInvoice_Status,
 * builds and signs an XML cancel request, posts it to the address in the GePGServer setting, and
 * reads TrxStsCode from the reply. Only the reply code "7283" leads to UpdateInvoice_Cancel, and
 * every outcome is shown in a browser alert. GetTickets is a separate page method for script calls
 * that checks the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer.BusinessEntities.Admin;
using BusinessLayer.BusinessEntities.Transporter;
using System.Text;
using BusinessLayer.BusinessEntities.Employee;
using System.IO;
using System.Net;
using System.Xml;

namespace PresentationLayer.Admin.Employee
{
    public partial class CancelInvoice : System.Web.UI.Page
    {
        /// <summary>
        /// Used for both the existence check and the cancel update. A new page instance is created
        /// for each request, so it keeps no state between postbacks.
        /// </summary>
        NewPermit inv = new NewPermit();
        /// <summary>
        /// Only its Sign method is used here, to sign the request.
        /// </summary>
        Invoice sin = new Invoice();
        /// <summary>
        /// Rights for this screen. Page_Load fills it on every request, postbacks included, so the
        /// click handler can check it again. It stays null when GetScreen finds no entry.
        /// </summary>
        ARights permission;
        protected void Page_Load(object sender, EventArgs e)
        {
            ARights a = new ARights();
            String RCODE = String.Empty;
            String MCODE = String.Empty;


            // Response.Redirect with one argument ends the response, so the code below runs only
            // when a role code is in session.
            if (Session["RCODE"] == null)
            {
                Response.Redirect("~/Default.aspx");
            }
            RCODE = Session["RCODE"].ToString();
            // If no module is found, MCODE stays empty and GetScreen is called with an empty
            // module code.
            ARights Mdl = a.GetScreen_EMP_Admin(RCODE);
            if (Mdl != null)
            {
                MCODE = Mdl.MCode;
            }

            // Each flag is a "Y"/"N" string. A user with all four set to "N" is sent to the
            // dashboard, and only the Add flag decides whether the cancel button shows.
            permission = a.GetScreen(RCODE, MCODE, "Cancel Invoice");
            if (permission != null)
            {
                if (permission.Add == "N" && permission.Update == "N" && permission.Delete == "N" && permission.View == "N")
                {
                    Response.Redirect("Dashboard.aspx");
                }
                if (permission.Add == "Y")
                {
                    btnSearch.Visible = true;
                }
                else
                {
                    btnSearch.Visible = false;
                }


            }
            // An employee id is required on the first load only; postbacks skip this check.
            if (!Page.IsPostBack)
            {
                if(Session["EID"] == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }
        }

        /// <summary>
        /// EnableSession is needed so that HttpContext.Current.Session is available inside this
        /// static method when it is called from script.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<string> GetTickets(string Ticket)
        {
            // Without a session or role code, the caller gets an empty list instead of an error.
            if (HttpContext.Current.Session == null || HttpContext.Current.Session["RCODE"] == null)
            {
                return new List<string>();
            }
            NewPermit n = new NewPermit();
            List<string> list = new List<string>();
            list = n.GetTrans_Invoice(Ticket);
            return list;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // Checks the Add right again on the server, so this postback does nothing unless Add
            // is "Y". When permission is null, the click goes ahead.
            if (permission != null && permission.Add != "Y")
            {
                return;
            }
            if (Page.IsValid)
            {
                try
                {
                    // The gateway is contacted only when ValidateInvoice_Status accepts the
                    // trimmed text; otherwise the user sees "does not exist".
                    if (inv.ValidateInvoice_Status(txtSearch.Text.Trim()))
                    {
                        ASCIIEncoding enc = new ASCIIEncoding();

                        // This element is exactly the text that gets signed. The envelope below
                        // repeats it character for character, so the two strings must be changed
                        // together.
                        string strXmlrequest = "<gepgBillCanclReq><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                        strXmlrequest += "<BillId>" + txtSearch.Text.Trim() + "</BillId></gepgBillCanclReq>";

                        //Add signature
                        byte[] sign = sin.Sign(strXmlrequest, "ALPS");
                        // The signature bytes are base64-encoded so they can go as text inside
                        // gepgSignature.
                        string signbase64 = Convert.ToBase64String(sign);
                        //Add Gepg
                        String VoidRequest = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        VoidRequest += "<Gepg>";
                        VoidRequest += "<gepgBillCanclReq><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                        VoidRequest += "<BillId>" + txtSearch.Text.Trim() + "</BillId></gepgBillCanclReq>";
                        VoidRequest += "<gepgSignature>" + signbase64 + "</gepgSignature>";
                        VoidRequest += "</Gepg>";
                        HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigcancel_request");
                        XmlDocument xmlDoc = new XmlDocument();
                        // With a null resolver, LoadXml does not fetch external DTDs or entities
                        // named in the reply.
                        xmlDoc.XmlResolver = null;
                        httpRequest.Method = "POST";

                        httpRequest.ContentType = "application/xml";
                        httpRequest.Accept = "application/xml";
                        httpRequest.Headers["Gepg-Com"] = "default.sp.in";
                        httpRequest.Headers["Gepg-Code"] = "YOUR_SP_CODE";
                        // ASCII encoding turns any non-ASCII character into '?'. ContentLength
                        // must equal the byte count and must be set before GetRequestStream is
                        // called.
                        byte[] postbytes = System.Text.Encoding.ASCII.GetBytes(VoidRequest);
                        httpRequest.ContentLength = postbytes.Length;
                        Stream reqstream = httpRequest.GetRequestStream();
                        reqstream.Write(postbytes, 0, postbytes.Length);
                        reqstream.Close();
                        // GetResponse throws a WebException for HTTP error statuses, and the catch
                        // below handles it.
                        HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                        StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.Default);
                        string response = reader.ReadToEnd();
                        xmlDoc.LoadXml(response);
                        reader.Close();
                        httpResponse.Close();

                        // If the reply has no TrxStsCode element, SelectSingleNode returns null
                        // and reading InnerText throws, which the catch reports.
                        string strxml = xmlDoc.SelectSingleNode("//TrxStsCode").InnerText;

                        // Only this exact code counts as a cancellation. Any other code, for
                        // example one reading X, shows "X: Invoice Not Cancelled" and leaves the
                        // local record unchanged.
                        if (strxml == "7283")
                        {
                            // The local invoice is keyed by Permit_Application_No, set to the same
                            // bill id that was sent to the gateway.
                            inv.Permit_Application_No = txtSearch.Text.Trim();
                            inv.UpdateInvoice_Cancel(inv);
                            Alert(Page, strxml + ": Invoice No. Cancelled");
                        }
                        else
                        {
                            Alert1(Page, strxml + ": Invoice Not Cancelled");
                        }
                    }
                    else
                    {
                        Alert1(Page, "Invoice No. does not exist");
                    }
                }
                catch (Exception ex)
                {
                    // Exception text is written straight into the response body, not shown as an
                    // alert.
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows the message, then reloads CancelInvoice.aspx, which clears the form. The script is
        /// registered under the key "ALPS", so a second registration in the same request is
        /// ignored. The message is placed inside single quotes in the script.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');" + "window.location='CancelInvoice.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }
        /// <summary>
        /// Same alert without the reload, so the entered values stay on the page.
        /// </summary>
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        /// <summary>
        /// Typed access to the master page as Default1_custom.
        /// </summary>
        public Default1_custom Master
        {
            get { return ((Default1_custom)base.Master); }
        }
    }
}
