// Stand-in for the vehicle registry web service (POST .../Epermit/Epermit.asmx/cmvrs_veh_det with the form field RegNo),
// which cannot be reached here: it answers from its data file of vehicles (vehicles.xml beside the program) with the
// vehicle's registration details as a NewDataSet holding one Table, or an empty NewDataSet when it knows no such vehicle.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace VehicleRegistry
{
    public class VehicleRegistryHost
    {
        private const string ServicePath = "/Epermit/Epermit.asmx/cmvrs_veh_det";

        private readonly HttpListener listener = new HttpListener();
        private readonly string vehiclesFile;

        public VehicleRegistryHost(string address, string vehiclesFile)
        {
            this.vehiclesFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, vehiclesFile);
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
        }

        public static void Main()
        {
            var host = new VehicleRegistryHost(ConfigurationManager.AppSettings["address"], ConfigurationManager.AppSettings["vehiclesFile"]);
            host.Start();
            Console.WriteLine("Vehicle registry listening; vehicles from {0}", host.vehiclesFile);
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
            if (context.Request.Url.AbsolutePath != ServicePath)
            {
                Reply(context, 404, "no such service");
                return;
            }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string regNo = HttpUtility.ParseQueryString(body)["RegNo"] ?? context.Request.QueryString["RegNo"];
            Reply(context, 200, Details(regNo));
        }

        /// <summary>The vehicle's Table of the data file (registration numbers compared without case and spaces), in a NewDataSet.</summary>
        private string Details(string regNo)
        {
            var vehicles = new XmlDocument();
            vehicles.Load(vehiclesFile);
            var answer = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><NewDataSet>");
            foreach (XmlNode table in vehicles.SelectNodes("/NewDataSet/Table"))
            {
                XmlNode number = table.SelectSingleNode("RegistrationNo");
                if (regNo != null && number != null && Normal(number.InnerText) == Normal(regNo))
                {
                    answer.Append(table.OuterXml);
                    break;
                }
            }
            return answer.Append("</NewDataSet>").ToString();
        }

        private static string Normal(string regNo)
        {
            return regNo.Replace(" ", string.Empty).ToUpperInvariant();
        }

        private static void Reply(HttpListenerContext context, int status, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
