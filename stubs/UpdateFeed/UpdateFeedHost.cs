// Stand-in for TelviRo's update server (the feed at updateUrl of TelviRo.Business.Entities.dll.config and the
// updater it names), which cannot be reached here: at the address of its setting it serves the feed
// <app><version/><url/><sha256/></app> for the file it offers from its own folder (the version from its setting,
// the URL where it serves that file, the SHA-256 it computes from the file at start), and it serves that file there.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace UpdateFeed
{
    public static class UpdateFeedHost
    {
        public static void Main()
        {
            var address = new Uri(ConfigurationManager.AppSettings["address"]);
            var version = ConfigurationManager.AppSettings["version"];
            var file = ConfigurationManager.AppSettings["file"];
            var content = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
            var fileUrl = new Uri(address, Uri.EscapeDataString(file));
            string hash;
            using (var sha256 = SHA256.Create())
            {
                hash = BitConverter.ToString(sha256.ComputeHash(content)).Replace("-", "").ToLowerInvariant();
            }
            var feed = Encoding.UTF8.GetBytes(string.Format("<app><version>{0}</version><url>{1}</url><sha256>{2}</sha256></app>",
                SecurityElement.Escape(version), SecurityElement.Escape(fileUrl.AbsoluteUri), hash));

            var listener = new HttpListener();
            listener.Prefixes.Add(new Uri(address, ".").AbsoluteUri);
            listener.Start();
            Console.WriteLine("Update feed at {0}: version {1}, {2} (SHA-256 {3})", address, version, fileUrl, hash);
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                var body = path == address.AbsolutePath ? feed : path == fileUrl.AbsolutePath ? content : null;
                if (body == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    context.Response.ContentType = body == feed ? "text/xml; charset=utf-8" : "application/octet-stream";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }
    }
}
