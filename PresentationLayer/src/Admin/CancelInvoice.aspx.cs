/*
 * Cancels an invoice. After the local ValidateInvoice_Status check passes, it builds a bill-cancel
 * XML request, signs the inner element with Invoice.Sign, and posts it to the server named in the
 * GePGServer app setting. It then reads TrxStsCode from the XML reply. Only the reply code 7283
 * leads to UpdateInvoice_Cancel marking the invoice locally; any other code is shown to the user
 * and nothing is stored. GetTickets is a page web method that client script can call to look up
 * invoice numbers, and it answers only while an admin session exists.
 */
using System;
using System.IO;

using BusinessLayer.BusinessEntities;
using BusinessLayer.BusinessEntities.Transporter;
using BusinessLayer.Common;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Xml;
using System.Net;
using System.Text;
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Admin;
using System.Web.Services;
using System.Collections.Generic;
using System.Security;

namespace PresentationLayer.Admin
{
    public partial class CancelInvoice : System.Web.UI.Page
    {
        #region "Class Members"
        /// <summary>
        /// One instance per request: btnSearch_Click uses it to validate the invoice and then sets
        /// Permit_Application_No on it before passing it to UpdateInvoice_Cancel.
        /// </summary>
        NewPermit inv = new NewPermit();
        Invoice sin = new Invoice();
        #endregion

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

        [WebMethod(EnableSession = true)]
        public static List<string> GetTickets(string Ticket)
        {
            // Without a session or an admin ID, the method returns an empty list instead of
            // redirecting, because a web method replies with data, not a page.
            if (HttpContext.Current.Session == null || HttpContext.Current.Session["AID"] == null)
            {
                return new List<string>();
            }
            NewPermit rv = new NewPermit();
            List<string> users = new List<string>();
            users = rv.GetTrans_Invoice(Ticket);
            return users;
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    if (inv.ValidateInvoice_Status(txtSearch.Text.Trim()) == true)
                    {
                        ASCIIEncoding encoding=new ASCIIEncoding();
                        // The bill ID is XML-escaped so that characters such as < or & cannot
                        // break the request document. The validation and the local update still
                        // use the unescaped text.
                        string billId = SecurityElement.Escape(txtSearch.Text.Trim());
                      
                        string ss = "<gepgBillCanclReq><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                        ss  += "<BillId>" + billId + "</BillId></gepgBillCanclReq>";
                        // The signature covers exactly the string ss. The gepgBillCanclReq element
                        // written into strmsg below must match it character for character, so any
                        // change to one copy has to be made to the other.
                        byte[] dataBytes = sin.Sign(ss, "ALPS");
                        string signedEncodedBytes = System.Convert.ToBase64String(dataBytes);
                       

                        string strmsg = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
                        strmsg  +=  "<Gepg>";
                        strmsg  +=  "<gepgBillCanclReq><SpCode>YOUR_SP_CODE</SpCode><SpSysId>YOUR_SP_SYS_ID</SpSysId>";
                        strmsg += "<BillId>" + billId + "</BillId></gepgBillCanclReq>";
                        strmsg  +=  "<gepgSignature>" + signedEncodedBytes + "</gepgSignature>";
                        strmsg  +=  "</Gepg>";


                        HttpWebRequest httpWebRequest = (HttpWebRequest)System.Net.WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["GePGServer"] + "/api/bill/sigcancel_request");
                        XmlDocument xmldata = new XmlDocument();
                        // With no resolver, the reply parser does not fetch external DTDs or
                        // entities.
                        xmldata.XmlResolver = null;
                        httpWebRequest.Method = "POST";
                        httpWebRequest.ContentType = "application/xml";
                        httpWebRequest.Accept = "application/xml";
                        httpWebRequest.Headers["Gepg-Com"] = "default.sp.in";
                        httpWebRequest.Headers["Gepg-Code"]="YOUR_SP_CODE";
                      
                       
                        // The body is encoded as ASCII, so any non-ASCII character becomes '?'.
                        // ContentLength is the byte count, which must be set before the request
                        // stream is written.
                        byte[] data = System.Text.Encoding.ASCII.GetBytes(strmsg);
                        httpWebRequest.ContentLength = data.Length;

                        Stream requeststream = httpWebRequest.GetRequestStream();
                        requeststream.Write(data, 0, data.Length);
                        requeststream.Close();

                        HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        StreamReader strreader = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.Default);
                        string result = strreader.ReadToEnd();
                        xmldata.LoadXml(result);
                        strreader.Close();
                        httpWebResponse.Close();

                        // If the reply has no TrxStsCode element, SelectSingleNode returns null
                        // and reading InnerText throws; that exception, like a network or parse
                        // error, ends in the catch below.
                        string data1 = xmldata.SelectSingleNode("//TrxStsCode").InnerText;

                        if (data1 == "7283")
                        {
                            inv.Permit_Application_No = txtSearch.Text.Trim();
                            inv.UpdateInvoice_Cancel(inv);
                            // Alert reloads CancelInvoice.aspx, which clears the form after a
                            // successful cancel, while Alert1 leaves the page as it is.
                            Alert(Page, data1+": Invoice No. Cancelled");
                        }
                        else
                        {
                            Alert1(Page, data1 + ": Invoice Not Cancelled");
                        }
                        
                        

                    }
                    else
                    {
                        Alert1(Page, "Invoice No. does not exist");
                    }
                }
                catch (Exception ex)
                {
                    // Any failure writes only the exception message into the response, and no
                    // alert is shown.
                    Response.Write(ex.Message);
                }
            }
        }

        public void Alert(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');window.location='CancelInvoice.aspx';";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        public void Alert1(System.Web.UI.Page page, string message)
        {
            string script = "alert('" + message + "');";

            System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", script, true);
        }

        #region "Properties"

        public Default1_admin Master
        {
            get { return ((Default1_admin)base.Master); }
        }

        #endregion
    }
}
