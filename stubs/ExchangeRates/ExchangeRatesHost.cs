// Stand-in for the central bank's exchange-rate service (not reachable here): answers a GET at its address with
// the rates of its data file, a JSON array of the day's rates in TZS for 100 units of each currency (Currency,
// ExchangeDate, SpotBuying, Mean, SpotSelling), US dollar first; "{today}" in the file stands for the day asked on.
// The file is read at each request, so an edit of it is served at once.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace ExchangeRates
{
    public class ExchangeRatesHost
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string ratesFile;

        public ExchangeRatesHost(string address, string ratesFile)
        {
            this.ratesFile = ratesFile;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
        }

        public static void Main()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ratesFile"]);
            new ExchangeRatesHost(ConfigurationManager.AppSettings["address"], file).Start();
            Console.WriteLine("Exchange rates served from {0}", file);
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
                byte[] bytes = Encoding.UTF8.GetBytes(File.ReadAllText(ratesFile).Replace("{today}", DateTime.Today.ToString("yyyy-MM-dd")));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
