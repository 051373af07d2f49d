/*
 * Receives the browser back from the payment gateway and records the result. Page_Load copies the
 * gateway's query values into fields, saves them on a Payment through UpdatePaymentStatus on the
 * first request, and redirects to PaymentStatus.aspx. The redirect carries the status text and
 * transaction number encoded with GetEncryptedData, so this page itself never renders.
 * getResponseDescription maps a single-character gateway response code to readable text, and the
 * two Alert helpers register browser alerts.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using BusinessLayer;
using BusinessLayer.Common;
using System.Web.Configuration;


namespace PresentationLayer.Permit
{
    public partial class PermitFeeReturn : System.Web.UI.Page
    {
        BusinessLayer.BusinessEntities.Admin.Surcharge sch = new BusinessLayer.BusinessEntities.Admin.Surcharge();
        BusinessLayer.BusinessEntities.Transporter.NewPermit viewPermit = new BusinessLayer.BusinessEntities.Transporter.NewPermit();
        BusinessLayer.BusinessEntities.Admin.WeightTicketAxel wta = new BusinessLayer.BusinessEntities.Admin.WeightTicketAxel();
        BusinessLayer.BusinessEntities.Admin.WeightTicketGVM wtg = new BusinessLayer.BusinessEntities.Admin.WeightTicketGVM();
        BusinessLayer.BusinessEntities.Employee.Invoice inv = new BusinessLayer.BusinessEntities.Employee.Invoice();
        BusinessLayer.BusinessEntities.Transporter.Payment pay = new BusinessLayer.BusinessEntities.Transporter.Payment();
				/// <summary>
				/// Read while the page object is constructed, so the FilePath app setting must
				/// exist; a missing key makes ToString throw before Page_Load runs.
				/// </summary>
				public string f_Path = System.Web.Configuration.WebConfigurationManager.AppSettings["FilePath"].ToString();
        public long pID;
        public string ptype;
        public long amount;
        public string transno;
        public string receipt;
        public string message;
        public string spcode;
        public string authorizeid;
        public string hash;
        public string responsecode;
        public string merchant;
        public string card;
        public string cntnum;
        public string response;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each gateway value is copied only when it is present and non-empty. An absent value
            // leaves its field null, and that null is what gets saved.
            if (!string.IsNullOrEmpty(Request.QueryString["TrxStsCode"]))
            {
                responsecode = (Request.QueryString["TrxStsCode"].ToString());
            }
            if (!string.IsNullOrEmpty(Request.QueryString["TrxSts"]))
            {
                // TrxSts is the text that PaymentStatus compares with Approved, so it goes both
                // into the Payment record and into the redirect.
                message = (Request.QueryString["TrxSts"].ToString());
            }
            if (!string.IsNullOrEmpty(Request.QueryString["TrxId"]))
            {
                transno = Request.QueryString["TrxId"].ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["SpCode"]))
            {
                spcode = Request.QueryString["SpCode"].ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["AuthId"]))
            {
                authorizeid = Request.QueryString["AuthId"].ToString(); ;
            }
            if (!string.IsNullOrEmpty(Request.QueryString["vpc_Card"]))
            {
                card = Request.QueryString["vpc_Card"].ToString();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["CtrNum"]))
            {
                cntnum = Request.QueryString["CtrNum"].ToString();
            }
           // The record is written before the redirect because Redirect ends the response. A
           // repeat request to the same return URL saves the same values again.
           if (!IsPostBack)
            {
                pay.Payment_Trans_No = transno;
                pay.Status = message;
                pay.Authorize_Id = authorizeid;
                pay.Card = card;
                pay.SP_Code = spcode;
                pay.Response = responsecode;
                pay.Control_Num = cntnum;
                pay.UpdatePaymentStatus(pay);
                Response.Redirect("PaymentStatus.aspx?status="+BusinessLayer.Common.Utility.GetEncryptedData(message)+"&trans="+BusinessLayer.Common.Utility.GetEncryptedData(transno));
            }
        }
        protected void schRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        protected void gvmRowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        /// <summary>
        /// Shows the message and then sends the browser to Dashboard.aspx, whereas Alert1 only
        /// shows it. Both use one key and type, so only the first script registered in a request is
        /// emitted.
        /// </summary>
        public void Alert(Page page, string message)
        {
            string script = "alert('" + message + "');window.location='Dashboard.aspx';";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        public void Alert1(Page page, string message)
        {
            string script = "alert('" + message + "');";

            ScriptManager.RegisterStartupScript(page, page.GetType(), "RALRERIA", script, true);
        }
        /// <summary>
        /// Maps a gateway response code to a description. An empty code returns Unknown. A code
        /// that is not listed, such as E or a lower-case a, returns Unable to be determined,
        /// because the match is exact. A null code throws at the Length check. For example, 5 gives
        /// Insufficient Funds and C gives Transaction Cancelled.
        /// </summary>
        public string getResponseDescription(string vResponseCode)
        {
            string result = "Unknown";

            if (vResponseCode.Length > 0)
            {
                String rCode = vResponseCode;
                switch (rCode)
                {
                    case "0":
                        result = "Transaction Successful";
                        break;

                    case "1":
                        result = "Transaction Declined";
                        break;

                    case "2":
                        result = "Bank Declined Transaction";
                        break;

                    case "3":
                        result = "No Reply from Bank";
                        break;

                    case "4":
                        result = "Expired Card";
                        break;

                    case "5":
                        result = "Insufficient Funds";
                        break;

                    case "6":
                        result = "Error Communicating with Bank";
                        break;

                    case "7":
                        result = "Payment Server detected an error";
                        break;

                    case "8":
                        result = "Transaction Type Not Supported";
                        break;

                    case "9":
                        result = "Bank declined transaction (Do not contact Bank)";
                        break;

                    case "A":
                        result = "Transaction Aborted";
                        break;

                    case "B":
                        result = "Transaction Declined - Contact the Bank";
                        break;

                    case "C":
                        result = "Transaction Cancelled";
                        break;

                    case "D":
                        result = "Deferred transaction has been received and is awaiting processing";
                        break;

                    case "F":
                        result = "3-D Secure Authentication failed";
                        break;

                    case "I":
                        result = "Card Security Code verification failed";
                        break;

                    case "L":
                        result = "Shopping Transaction Locked (Please try the transaction again later)";
                        break;

                    case "N":
                        result = "Cardholder is not enrolled in Authentication scheme";
                        break;

                    case "P":
                        result = "Transaction has been received by the Payment Adaptor and is being processed";
                        break;

                    case "R":
                        result = "Transaction was not processed - Reached limit of retry attempts allowed";
                        break;

                    case "S":
                        result = "Duplicate SessionID";
                        break;

                    case "T":
                        result = "Address Verification Failed";
                        break;

                    case "U":
                        result = "Card Security Code Failed";
                        break;

                    case "V":
                        result = "Address Verification and Card Security Code Failed";
                        break;

                    default: result = "Unable to be determined";
                        break;

                }
            }
            return result;
        }
        
        /// <summary>
        /// Typed access to the Default1 master page.
        /// </summary>
        public new PresentationLayer.Default1 Master
        {
            get { return ((PresentationLayer.Default1)base.Master); }
        }
       
    }
}
