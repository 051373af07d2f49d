// Stand-in for the error-reporting web service (contract IErrorReportingService, SOAP 1.1 over HTTP as
// basicHttpBinding sends it), which cannot be reached here: it answers ReportError by storing the report
// as a text file in its reports folder and returns true once it is stored.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace ErrorReportingService
{
    public class ErrorReportingServiceHost
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "http://tempuri.org/";

        private readonly HttpListener listener = new HttpListener();
        private readonly string reportsFolder;

        public ErrorReportingServiceHost(string address, string reportsFolder)
        {
            this.reportsFolder = reportsFolder;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
        }

        public static void Main()
        {
            var host = new ErrorReportingServiceHost(ConfigurationManager.AppSettings["address"], ConfigurationManager.AppSettings["reportsFolder"]);
            host.Start();
            Console.WriteLine("Error reporting service listening; reports go to {0}", Path.GetFullPath(host.reportsFolder));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(reportsFolder);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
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
                catch (ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var document = new XmlDocument();
            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("s", SoapNamespace);
            names.AddNamespace("t", ServiceNamespace);
            XmlNode call = null;
            try
            {
                document.Load(context.Request.InputStream);
                call = document.SelectSingleNode("/s:Envelope/s:Body/t:ReportError", names);
            }
            catch (XmlException)
            {
            }

            if (call == null)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }

            var report = new StringBuilder();
            foreach (var field in new[] { "program", "exceptionMessage", "stackTrace", "additionalInfo" })
            {
                var node = call.SelectSingleNode("t:" + field, names);
                report.AppendFormat("{0}: {1}", field, node == null ? string.Empty : node.InnerText).AppendLine();
            }
            File.WriteAllText(Path.Combine(reportsFolder, string.Format("{0:yyyyMMdd-HHmmss}-{1:N}.txt", DateTime.Now, Guid.NewGuid())), report.ToString());

            var answer = Encoding.UTF8.GetBytes(string.Format(
                "<s:Envelope xmlns:s=\"{0}\"><s:Body><ReportErrorResponse xmlns=\"{1}\"><ReportErrorResult>true</ReportErrorResult></ReportErrorResponse></s:Body></s:Envelope>",
                SoapNamespace, ServiceNamespace));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = answer.Length;
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
