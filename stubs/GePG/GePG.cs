// Stand-in for the government e-payment gateway (GePG), which cannot be reached here. It takes the signed XML
// requests the pages post (<Gepg><request/><gepgSignature/></Gepg>, the signature RSA with SHA-1 over the request
// element's text), checks the signature with the service provider's public certificate and answers in the same form,
// signed with its own key. One handler a request path:
//   /api/bill/sigqrequest  a bill (gepgBillSubReq): issues a control number for its BillId, or gives the one it
//                          issued before for that bill; the bill is kept as a file in the bills folder.
// It is a billing service: it never reports a bill as paid.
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

        private readonly HttpListener listener = new HttpListener();
        private readonly string billsFolder;
        private readonly RSA providerKey;
        private readonly RSA gatewayKey;
        private readonly Dictionary<string, Func<string, string>> handlers = new Dictionary<string, Func<string, string>>();

        public GePGHost(string address, string billsFolder, string providerCertificate, string gatewayCertificate)
        {
            this.billsFolder = billsFolder;
            providerKey = (RSA)new X509Certificate2(providerCertificate, string.Empty).PublicKey.Key;
            gatewayKey = (RSA)new X509Certificate2(gatewayCertificate, string.Empty).PrivateKey;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
            handlers["/api/bill/sigqrequest"] = BillRequest;
        }

        public static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            var host = new GePGHost(settings["address"], settings["billsFolder"], settings["providerCertificate"], settings["gatewayCertificate"]);
            host.Start();
            Console.WriteLine("GePG stand-in listening; bills kept in {0}", Path.GetFullPath(host.billsFolder));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(billsFolder);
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
            Func<string, string> handler;
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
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
            string content = handler(Verifies(request, signature) ? request : null);
            byte[] signed = gatewayKey.SignData(Encoding.UTF8.GetBytes(content), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            Reply(context, 200, "<Gepg>" + content + "<gepgSignature>" + Convert.ToBase64String(signed) + "</gepgSignature></Gepg>");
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
            return "<gepgBillSubResp><BillTrxInf><BillId>" + Escape(billId) + "</BillId><TrxSts>GS</TrxSts><PayCntrNum>" + controlNumber
                + "</PayCntrNum><TrxStsCode>" + Accepted + "</TrxStsCode></BillTrxInf></gepgBillSubResp>";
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
