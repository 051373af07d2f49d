// Stand-in for the card payment gateway (a billing service, not reachable here). It takes the payer's browser
// on two addresses and sends it back at once with the gateway's answer, without asking for a card:
//   vpcpay  - the card server (3-party "virtual payment client"): the vpc_* order fields, back to vpc_ReturnURL
//             with vpc_TxnResponseCode, vpc_Message, vpc_ReceiptNo ... and vpc_SecureHash;
//   portal  - the control-number payment portal: BillAmt, CrtNum, SpCode, SystemId, TrxId, back to the return
//             page of its setting with TrxStsCode, TrxSts, TrxId, SpCode, AuthId, vpc_Card and CtrNum.
// Every bill is declined unless a call to "paid?bill=X" (a test's own) marked bill X paid: the card server's bill
// is its vpc_OrderInfo (the invoice number), the portal's its CrtNum (the control number).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace CardGateway
{
    public class CardGatewayHost
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, bool> paidBills = new ConcurrentDictionary<string, bool>();
        private readonly string secureSecret;
        private readonly string portalReturnUrl;
        private long lastNumber = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;

        public CardGatewayHost(string address, string secureSecret, string portalReturnUrl)
        {
            this.secureSecret = secureSecret;
            this.portalReturnUrl = portalReturnUrl;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
        }

        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            new CardGatewayHost(settings["address"], settings["secureSecret"], settings["portalReturnUrl"]).Start();
            Console.WriteLine("Card gateway listening on {0}", settings["address"]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query);
            string path = context.Request.Url.AbsolutePath.Trim('/');
            if (path == "paid" && !string.IsNullOrEmpty(query["bill"]))
            {
                paidBills[query["bill"]] = true;
                Write(context, 200, "bill " + query["bill"] + " is paid");
            }
            else if (path == "vpcpay" && !string.IsNullOrEmpty(query["vpc_ReturnURL"]))
            {
                Redirect(context, query["vpc_ReturnURL"], CardAnswer(query));
            }
            else if (path == "portal" && !string.IsNullOrEmpty(query["CrtNum"]))
            {
                Redirect(context, portalReturnUrl, PortalAnswer(query));
            }
            else
            {
                Write(context, 404, "unknown request");
            }
        }

        private SortedDictionary<string, string> CardAnswer(NameValueCollection order)
        {
            string number = Interlocked.Increment(ref lastNumber).ToString();
            var answer = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (string key in new[] { "vpc_Amount", "vpc_Merchant", "vpc_MerchTxnRef", "vpc_OrderInfo" })
            {
                answer[key] = order[key] ?? string.Empty;
            }
            answer["vpc_TransactionNo"] = number;
            answer["vpc_BatchNo"] = DateTime.Now.ToString("yyyyMMdd");
            answer["vpc_Card"] = "VC";
            if (order["vpc_SecureHash"] != null && order["vpc_SecureHash"] != SecureHash(order))
            {
                answer["vpc_TxnResponseCode"] = "7";
                answer["vpc_Message"] = "Invalid secure hash";
            }
            else if (paidBills.ContainsKey(order["vpc_OrderInfo"] ?? string.Empty))
            {
                answer["vpc_TxnResponseCode"] = "0";
                answer["vpc_Message"] = "Approved";
                answer["vpc_ReceiptNo"] = number;
                answer["vpc_AuthorizeId"] = number.Substring(number.Length - 6);
            }
            else
            {
                answer["vpc_TxnResponseCode"] = "2";
                answer["vpc_Message"] = "Declined";
            }
            answer["vpc_SecureHash"] = SecureHash(answer);
            return answer;
        }

        private SortedDictionary<string, string> PortalAnswer(NameValueCollection order)
        {
            bool paid = paidBills.ContainsKey(order["CrtNum"]);
            string number = Interlocked.Increment(ref lastNumber).ToString();
            return new SortedDictionary<string, string>(StringComparer.Ordinal)
            {
                { "TrxStsCode", paid ? "0" : "2" },
                { "TrxSts", paid ? "Approved" : "Declined" },
                { "TrxId", order["TrxId"] ?? string.Empty },
                { "SpCode", order["SpCode"] ?? string.Empty },
                { "AuthId", paid ? number.Substring(number.Length - 6) : string.Empty },
                { "vpc_Card", "VC" },
                { "CtrNum", order["CrtNum"] }
            };
        }

        // MD5 of the secret followed by the values of the fields in the ordinal order of their names, leaving out
        // vpc_SecureHash itself, in upper-case hex: as CreditCard/Test signs an order.
        private string SecureHash(NameValueCollection fields)
        {
            return SecureHash(fields.AllKeys.Where(k => k != null).ToDictionary(k => k, k => fields[k]));
        }

        private string SecureHash(IDictionary<string, string> fields)
        {
            var text = new StringBuilder(secureSecret);
            foreach (string key in fields.Keys.Where(k => k != "vpc_SecureHash").OrderBy(k => k, StringComparer.Ordinal))
            {
                text.Append(fields[key]);
            }
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(text.ToString())).Select(b => b.ToString("X2")));
            }
        }

        private static void Redirect(HttpListenerContext context, string returnUrl, IDictionary<string, string> answer)
        {
            string query = string.Join("&", answer.Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value)));
            context.Response.Redirect(returnUrl + (returnUrl.Contains("?") ? "&" : "?") + query);
            context.Response.Close();
        }

        private static void Write(HttpListenerContext context, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
