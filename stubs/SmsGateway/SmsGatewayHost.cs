// Stand-in for the SMS gateway that the business layer's SMSGateway.PushSMS calls (an HTTP "send plain" request:
// user, password, sender, SMSText and GSM in the query string), which cannot be reached here: it keeps each
// message as a text file in its messages folder (number, sender, text) and answers with the message's id.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SmsGateway
{
    public class SmsGatewayHost
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string messagesFolder;

        public SmsGatewayHost(string address, string messagesFolder)
        {
            this.messagesFolder = messagesFolder;
            listener.Prefixes.Add(address.EndsWith("/") ? address : address + "/");
        }

        public static void Main()
        {
            var host = new SmsGatewayHost(ConfigurationManager.AppSettings["address"], ConfigurationManager.AppSettings["messagesFolder"]);
            host.Start();
            Console.WriteLine("SMS gateway listening; messages go to {0}", Path.GetFullPath(host.messagesFolder));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            Directory.CreateDirectory(messagesFolder);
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
            var query = context.Request.QueryString;
            string number = query["GSM"], sender = query["sender"], text = query["SMSText"];
            string answer;
            if (string.IsNullOrEmpty(number) || string.IsNullOrEmpty(text))
            {
                context.Response.StatusCode = 400;
                answer = "missing GSM or SMSText";
            }
            else
            {
                string id = string.Format("{0:yyyyMMdd-HHmmss}-{1:N}", DateTime.Now, Guid.NewGuid());
                File.WriteAllText(Path.Combine(messagesFolder, id + ".txt"),
                    string.Format("To: {0}\nFrom: {1}\n\n{2}\n", number, sender, text));
                answer = id;
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
