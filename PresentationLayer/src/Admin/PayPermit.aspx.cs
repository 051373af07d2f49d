/*
 * Checks for an admin session, then on submit looks up the payment for the entered number and
 * posts its amount, control number and transaction id as a form-encoded request to the
 * payment-request endpoint of the server named in the GePGServer app setting. Page_Load sends
 * users without a Session AID back to Default.aspx. btnSubmit_Click runs only when the page
 * validators pass. It shows lookup failures through Alert1 popups and writes any exception's
 * message straight into the response.
 */
using BusinessLayer.BusinessEntities.Employee;
using BusinessLayer.BusinessEntities.Transporter;
using OfficeOpenXml;
using System;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.Text;
using System.Web.UI;
using BusinessLayer.BusinessEntities.Admin;



namespace PresentationLayer.Admin
{
    public partial class PayPermit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so nothing after this line runs
            // for a request with no AID in session.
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
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators, such as rfvVeh, so an empty vehicle box
            // skips the whole handler.
            if (Page.IsValid)
            {
                try
                {

                    BusinessLayer.BusinessEntities.Transporter.Permit pr = new BusinessLayer.BusinessEntities.Transporter.Permit();
                    Payment pay = new Payment();
                    string Pstatus = string.Empty;
                    Random randNum = new Random();
                    string chars = "0123456789";
                    StringBuilder codeValue = new StringBuilder();
                    // Runs six times (i = 0 to 5), drawing each digit on its own, so the result is
                    // a six-character digit string that can keep leading zeros, such as "004217".
                    for (int i = 0; i <= 6 - 1; i++)
                    {
                        codeValue.Append(chars[randNum.Next(chars.Length)]);
                    }
                    string invoice = codeValue.ToString();

                    try
                    {
                        // The empty catch swallows any failure of this call, so the submit
                        // continues either way.
                        pay.GetLastInsertedId2();
                    }
                    catch (Exception ex)
                    {
                    }


                    string st = string.Empty;

                    VPCRequest vpc = new VPCRequest();



                    // Two gates in order: ValidateCNT on the trimmed text decides "Control no does
                    // not exists", then ValidateCNT_Status on the same pay instance decides
                    // "Status already exists".
                    if (pay.ValidateCNT(txtVeh.Text.Trim()) == true)
                    {

                        if (pay.ValidateCNT_Status() == true)
                        {
                            // These four fields are what Create3PartyQueryString2 later turns into
                            // the request body.
                            Payment payment = pay.GetPayment_Check(txtVeh.Text.Trim());
                            vpc.AddDigitalOrderField("BillAmt", payment.Amount.ToString());
                            vpc.AddDigitalOrderField("CrtNum", payment.Control_Num);
                            vpc.AddDigitalOrderField("SpCode", "YOUR_SP_CODE");
                            vpc.AddDigitalOrderField("TrxId", payment.Payment_Trans_No);

                            ASCIIEncoding encoding = new ASCIIEncoding();
                            // If GePGServer is missing, the concatenation leaves a relative path,
                            // WebRequest.Create throws, and the outer catch writes the message.
                            var request = (HttpWebRequest)WebRequest.Create(System.Web.Configuration.WebConfigurationManager.AppSettings["GePGServer"] + "/opg2/api/sp/paymentRequest");


                            



                            // ASCII encoding turns any non-ASCII character into '?'. ContentLength
                            // is taken from this byte count, so it must be set from the same array
                            // that is written.
                            byte[] data = encoding.GetBytes(vpc.Create3PartyQueryString2());
                            request.ContentType = "application/x-www-form-urlencoded";
                            request.Method = "POST";
                            request.ContentLength = data.Length;
                            Stream dataStream = request.GetRequestStream();
                            dataStream.Write(data, 0, data.Length);
                            dataStream.Close();
                            // GetResponse throws a WebException on an error status, which reaches
                            // the outer catch.
                            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                            StreamReader strReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                            string result = strReader.ReadToEnd();
                            response.Close();
                            strReader.Close();                            
                        }
                        else
                        {
                            Alert1(this.Page, "Status already exists");
                        }
                    }
                    else
                    {
                        Alert1(this.Page, "Control no does not exists");
                    }

                }
                catch (Exception err)
                {
                    Response.Write(err.Message);
                }
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("PayPermit.aspx");
        }

        /// <summary>
        /// JavaScriptStringEncode escapes quotes so the message cannot end the single-quoted
        /// literal. After the popup the browser reloads PayPermit.aspx. Alert1 registers under the
        /// same "ALPS" key and type, so only the first of them registered in one request is
        /// emitted.
        /// </summary>
        public void Alert(System.Web.UI.Page page, string message)
        {
            string scriptText = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(message) + "');window.location='PayPermit.aspx';";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", scriptText, true);
        }
        public void Alert1(System.Web.UI.Page page, string message)
        {
            string scriptText = "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(message) + "');";
            ScriptManager.RegisterStartupScript(page, page.GetType(), "ALPS", scriptText, true);
        }
        public new Default1_admin Master
        {
            get { return (Default1_admin)base.Master; }
        }
    }
}
