// Stand-in for the government e-payment gateway (GePG), which cannot be reached here. It takes the signed XML
// requests the pages post (<Gepg><request/><gepgSignature/></Gepg>, the signature RSA with SHA-1 over the request
// element's text), checks the signature with the service provider's public certificate and answers in the same form,
// signed with its own key. One handler a request path:
//   /api/bill/sigqrequest  a bill (gepgBillSubReq): issues a control number for its BillId, or gives the one it
//                          issued before for that bill; the bill is kept as a file in the bills folder.
//   /api/bill/sigcancel_request  cancels a bill (gepgBillCanclReq) that is known and not paid.
//   /api/reconciliations/sig_sp_qrequest  a day's reconciliation (gepgSpReconcReq): the bills paid that day.
// As the gateway does, it then posts its results, signed, to the service provider's callback address (setting callback):
// a bill's control number (gepgBillSubResp), again every second for up to 30 s while the service provider answers that
// it does not know the bill yet, and a reconciliation's lines (gepgSpReconcResp).
// Unsigned, form-encoded, as the site posts it:
//   /opg2/api/sp/paymentRequest  a payment request for a control number (CrtNum), kept as a file and acknowledged.
// It is a billing service: it reports a bill as paid only after a test's own call, POST /paid with the BillId as body.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;

namespace GePG
{
    public class GePGHost
    {
        public const string Accepted = "7101";
        public const string Refused = "7201";
        public const string Cancelled = "7283";

        private readonly HttpListener listener = new HttpListener();
        private readonly string billsFolder;
        private readonly string callback;
        private readonly RSA providerKey;
        private readonly RSA gatewayKey;
        private readonly Dictionary<string, Func<string, string>> handlers = new Dictionary<string, Func<string, string>>();
        private readonly Dictionary<string, Func<string, string>> unsigned = new Dictionary<string, Func<string, string>>();

        public GePGHost(string address, string billsFolder, string providerCertificate, string gatewayCertificate, string callback)
        {
            this.billsFolder = billsFolder;
            this.callback = callback;
            providerKey = (RSA)new X509Certificate2(providerCertificate, string.Empty).PublicKey.Key;
            gatewayKey = (RSA)new X509Certificate2(gatewayCertificate, string.Empty).PrivateKey;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
            handlers["/api/bill/sigqrequest"] = BillRequest;
            handlers["/api/bill/sigcancel_request"] = CancelRequest;
            handlers["/api/reconciliations/sig_sp_qrequest"] = ReconciliationRequest;
            unsigned["/opg2/api/sp/paymentRequest"] = PaymentRequest;
            unsigned["/paid"] = MarkPaid;
        }

        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var host = new GePGHost(settings["address"], settings["billsFolder"], settings["providerCertificate"], settings["gatewayCertificate"], settings["callback"]);
            host.Start();
            Console.WriteLine("GePG stand-in listening; bills kept in {0}", Path.GetFullPath(host.billsFolder));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(Path.Combine(billsFolder, "payments"));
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
            try
            {
                Handle(context);
            }
            catch (Exception e)
            {
                Reply(context, 500, e.Message);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            Func<string, string> handler;
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            if (unsigned.TryGetValue(context.Request.Url.AbsolutePath, out handler))
            {
                Reply(context, 200, handler(body));
                return;
            }
            if (!handlers.TryGetValue(context.Request.Url.AbsolutePath, out handler))
            {
                Reply(context, 404, "no such service");
                return;
            }
            int start = body.IndexOf("<Gepg>", StringComparison.Ordinal), end = body.IndexOf("<gepgSignature>", StringComparison.Ordinal);
            string signature = Element(body, "gepgSignature");
            if (start < 0 || end < start || signature == null)
            {
                Reply(context, 400, "not a signed GePG request");
                return;
            }
            string request = body.Substring(start + 6, end - start - 6);
            Reply(context, 200, Signed(handler(Verifies(request, signature) ? request : null)));
        }

        /// <summary>A message of the gateway: the content with its signature.</summary>
        private string Signed(string content)
        {
            byte[] signed = gatewayKey.SignData(Encoding.UTF8.GetBytes(content), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            return "<Gepg>" + content + "<gepgSignature>" + Convert.ToBase64String(signed) + "</gepgSignature></Gepg>";
        }

        /// <summary>
        /// Posts a result, signed, to the service provider's callback address in the background; again every second, for up
        /// to 30 s, until the service provider acknowledges it (7101).
        /// </summary>
        private void Callback(string content)
        {
            string message = Signed(content);
            new Thread(() =>
            {
                for (int tries = 0; tries < 30; tries++)
                {
                    try
                    {
                        using (var client = new WebClient { Encoding = Encoding.UTF8 })
                        {
                            client.Headers[HttpRequestHeader.ContentType] = "application/xml";
                            if (client.UploadString(callback, message).Contains(">" + Accepted + "<"))
                            {
                                return;
                            }
                        }
                    }
                    catch (WebException)
                    {
                    }
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true }.Start();
        }

        private bool Verifies(string request, string signature)
        {
            try
            {
                return providerKey.VerifyData(Encoding.UTF8.GetBytes(request), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// A bill: its control number, the same one for every request about the same BillId; refused when the request's
        /// signature does not verify (request is null) or it names no usable BillId.
        /// </summary>
        private string BillRequest(string request)
        {
            var bill = new XmlDocument();
            string billId = null;
            if (request != null)
            {
                bill.LoadXml(request);
                XmlNode id = bill.SelectSingleNode("//BillId");
                billId = id == null ? null : id.InnerText;
            }
            if (billId == null || billId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return "<gepgBillSubResp><BillTrxInf><BillId>" + Escape(billId) + "</BillId><TrxSts>GF</TrxSts><PayCntrNum>0</PayCntrNum><TrxStsCode>"
                    + Refused + "</TrxStsCode></BillTrxInf></gepgBillSubResp>";
            }
            string file = Path.Combine(billsFolder, billId + ".xml");
            string controlNumber;
            if (File.Exists(file))
            {
                var kept = new XmlDocument();
                kept.Load(file);
                controlNumber = kept.SelectSingleNode("/Bill/PayCntrNum").InnerText;
            }
            else
            {
                controlNumber = "9920" + (Directory.GetFiles(billsFolder, "*.xml").Length + 1).ToString("D8");
                File.WriteAllText(file, "<Bill><PayCntrNum>" + controlNumber + "</PayCntrNum>" + request + "</Bill>");
            }
            string answer = "<gepgBillSubResp><BillTrxInf><BillId>" + Escape(billId) + "</BillId><TrxSts>GS</TrxSts><PayCntrNum>" + controlNumber
                + "</PayCntrNum><TrxStsCode>" + Accepted + "</TrxStsCode></BillTrxInf></gepgBillSubResp>";
            // the control number to the service provider, unless the bill was cancelled
            if (Kept(billId).SelectSingleNode("/Bill/Cancelled") == null)
            {
                Callback(answer);
            }
            return answer;
        }

        /// <summary>Cancels a bill that was issued a control number and is not paid; refused otherwise.</summary>
        private string CancelRequest(string request)
        {
            string billId = request == null ? null : Element(request, "BillId");
            XmlDocument bill = billId == null ? null : Kept(billId);
            bool cancels = bill != null && bill.SelectSingleNode("/Bill/Paid") == null;
            if (cancels)
            {
                Mark(bill, billId, "Cancelled", DateTime.Now.ToString("s"));
            }
            return "<gepgBillCanclResp><BillCanclTrxDt><BillId>" + Escape(billId) + "</BillId><TrxSts>" + (cancels ? "GS" : "GF") + "</TrxSts><TrxStsCode>"
                + (cancels ? Cancelled : Refused) + "</TrxStsCode></BillCanclTrxDt></gepgBillCanclResp>";
        }

        /// <summary>
        /// A day's reconciliation: accepted when signed and dated; its lines, the bills paid that day, then go to the
        /// service provider's callback address.
        /// </summary>
        private string ReconciliationRequest(string request)
        {
            DateTime day;
            string id = request == null ? null : Element(request, "SpReconcReqId");
            if (request == null || !DateTime.TryParse(Element(request, "TnxDt"), out day))
            {
                return "<gepgSpReconcReqAck><SpReconcReqId>" + Escape(id) + "</SpReconcReqId><ReconcStsCode>" + Refused + "</ReconcStsCode></gepgSpReconcReqAck>";
            }
            var lines = new StringBuilder();
            foreach (string file in Directory.GetFiles(billsFolder, "*.xml"))
            {
                var bill = new XmlDocument();
                bill.Load(file);
                XmlNode paid = bill.SelectSingleNode("/Bill/Paid");
                if (paid != null && DateTime.Parse(paid.InnerText).Date == day.Date)
                {
                    lines.Append("<ReconcTrxInf><SpBillId>" + Escape(bill.SelectSingleNode("//BillId").InnerText) + "</SpBillId><BillCtrNum>"
                        + bill.SelectSingleNode("/Bill/PayCntrNum").InnerText + "</BillCtrNum><PaidAmt>" + Escape(bill.SelectSingleNode("//BillAmt").InnerText)
                        + "</PaidAmt><PayRefId>" + bill.SelectSingleNode("/Bill/Receipt").InnerText + "</PayRefId><TrxDtTm>" + paid.InnerText
                        + "</TrxDtTm><DptName>" + Escape(bill.SelectSingleNode("//PyrName").InnerText) + "</DptName></ReconcTrxInf>");
                }
            }
            Callback("<gepgSpReconcResp><ReconcBatchInfo><SpReconcReqId>" + Escape(id) + "</SpReconcReqId><ReconcStsCode>" + Accepted
                + "</ReconcStsCode></ReconcBatchInfo><ReconcTrans>" + lines + "</ReconcTrans></gepgSpReconcResp>");
            return "<gepgSpReconcReqAck><SpReconcReqId>" + Escape(id) + "</SpReconcReqId><ReconcStsCode>" + Accepted + "</ReconcStsCode></gepgSpReconcReqAck>";
        }

        /// <summary>A payment request for a control number, kept as a file and acknowledged.</summary>
        private string PaymentRequest(string form)
        {
            var fields = new Dictionary<string, string>();
            foreach (string pair in form.Split('&'))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                fields[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : string.Empty;
            }
            string controlNumber, transaction;
            fields.TryGetValue("CrtNum", out controlNumber);
            fields.TryGetValue("TrxId", out transaction);
            File.WriteAllText(Path.Combine(billsFolder, "payments", Guid.NewGuid().ToString("N") + ".txt"), form);
            return "<PaymentRequestResp><TrxId>" + Escape(transaction) + "</TrxId><CrtNum>" + Escape(controlNumber) + "</CrtNum><Status>Received</Status></PaymentRequestResp>";
        }

        /// <summary>A test's own call: the bill (BillId as body) is paid now, on a receipt number it is given; answers that number.</summary>
        private string MarkPaid(string billId)
        {
            XmlDocument bill = Kept(billId.Trim());
            if (bill == null || bill.SelectSingleNode("/Bill/Cancelled") != null)
            {
                return "Unknown";
            }
            string receipt = "RCT" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            Mark(bill, billId.Trim(), "Receipt", receipt);
            Mark(bill, billId.Trim(), "Paid", DateTime.Now.ToString("s"));
            return receipt;
        }

        /// <summary>The kept bill of a BillId, or null.</summary>
        private XmlDocument Kept(string billId)
        {
            string file = Path.Combine(billsFolder, billId + ".xml");
            if (billId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(file))
            {
                return null;
            }
            var bill = new XmlDocument();
            bill.Load(file);
            return bill;
        }

        private void Mark(XmlDocument bill, string billId, string name, string value)
        {
            XmlElement mark = bill.CreateElement(name);
            mark.InnerText = value;
            bill.DocumentElement.AppendChild(mark);
            bill.Save(Path.Combine(billsFolder, billId + ".xml"));
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        private static string Element(string xml, string name)
        {
            int start = xml.IndexOf("<" + name + ">", StringComparison.Ordinal), end = xml.IndexOf("</" + name + ">", StringComparison.Ordinal);
            return start < 0 || end < start ? null : xml.Substring(start + name.Length + 2, end - start - name.Length - 2);
        }

        private static void Reply(HttpListenerContext context, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
