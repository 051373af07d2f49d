using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    /// <summary>Runs the project's start script once; every test then talks to the site it started.</summary>
    public class SiteFixture
    {
        public const string Base = "https://127.0.0.1/";
        public const string MailDir = "/var/lib/permits/mail/new";

        public SiteFixture()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
                dir = dir.Parent;
            var start = new ProcessStartInfo("bash", Path.Combine(dir.FullName, "014_PresentationLayer", "Permits", "start.sh"))
            { RedirectStandardOutput = true };
            using var p = Process.Start(start);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0 || !output.Contains("answered 200"))
                throw new InvalidOperationException("start.sh failed:\n" + output);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }

    /// <summary>One browser: its own cookies, WebForms postbacks with the page's hidden fields.</summary>
    public class Browser
    {
        readonly HttpClient http;
        public string Html { get; private set; } = "";
        public Uri Address { get; private set; }

        public Browser(bool followRedirects = true)
        {
            var handler = new HttpClientHandler
            {
                CookieContainer = new CookieContainer(),
                AllowAutoRedirect = followRedirects,
                ServerCertificateCustomValidationCallback = (m, c, ch, e) => true // the start script's self-signed key
            };
            http = new HttpClient(handler) { BaseAddress = new Uri(SiteFixture.Base) };
        }

        public async Task<HttpResponseMessage> Get(string path)
        {
            var r = await http.GetAsync(path);
            await Read(r);
            return r;
        }

        /// <summary>Posts the form of the current page: its hidden fields, the given fields (short control ids), and the button.</summary>
        public async Task Post(string button, params (string Id, string Value)[] fields)
        {
            var form = Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            foreach (var (id, value) in fields)
                form[Name(id)] = value;
            form[Name(button)] = "x";
            var r = await http.PostAsync(Address, new FormUrlEncodedContent(form));
            await Read(r);
        }

        string Name(string id)
        {
            var m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
            Assert.True(m.Success, "no control " + id + " on " + Address);
            return m.Groups[1].Value;
        }

        async Task Read(HttpResponseMessage r)
        {
            Address = r.RequestMessage.RequestUri;
            Html = await r.Content.ReadAsStringAsync();
        }

        public string Page => Address.AbsolutePath;

        public async Task SignIn(string email, string password)
        {
            await Get("Default.aspx");
            await Post("btnLogin", ("txtEmail", email), ("txtPwd", password));
        }
    }
}
