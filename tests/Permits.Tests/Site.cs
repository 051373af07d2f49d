using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MySqlConnector;
using Xunit;

namespace Permits.Tests
{
    /// <summary>Runs the project's start script once; every test then talks to the site it started.</summary>
    public class SiteFixture
    {
        public const string Base = "https://127.0.0.1/";
        public const string MailDir = "/var/lib/permits/mail/new";
        public const string SmsDir = "/var/lib/permits/sms";
        public const string Uploads = "/var/lib/permits/uploads";

        /// <summary>A pID of the links, as Utility.GetEncryptedData gives it (base64 of the id).</summary>
        public static string Id(object id) => Convert.ToBase64String(Encoding.UTF8.GetBytes(id.ToString()));

        /// <summary>A day from today as the site's culture reads it (MM/dd/yyyy).</summary>
        public static string Day(int fromToday) => DateTime.Today.AddDays(fromToday).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

        /// <summary>The texts of the files a folder (mails, SMS, gateway answers) got since a moment, local or UTC.</summary>
        public static string[] Since(string folder, DateTime since) =>
            Directory.GetFiles(folder).Where(f => File.GetLastWriteTimeUtc(f) >= since.ToUniversalTime()).Select(File.ReadAllText).ToArray();

        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "Enterprise.sln")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public SiteFixture()
        {
            var start = new ProcessStartInfo("bash", Path.Combine(Root, "PresentationLayer", "Permits", "start.sh"))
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
        public HttpClient Http => http;  // its cookies, for a page method's own JSON call
        readonly bool follow;
        public string Html { get; private set; } = "";
        public byte[] Bytes { get; private set; } = new byte[0];  // the body as sent, for downloads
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
            follow = followRedirects;
        }

        public async Task<HttpResponseMessage> Get(string path)
        {
            var r = await http.GetAsync(path);
            await Read(r);
            return r;
        }

        /// <summary>
        /// Posts the form of the current page to its action as a browser does: its fields with their current values (hidden,
        /// text, checked boxes, selected options, text areas), the given fields (short control ids or plain names; null unticks
        /// or leaves out), and the button: a submit button by its name, a LinkButton (or any control) through __EVENTTARGET.
        /// </summary>
        public async Task Post(string button, params (string Id, string Value)[] fields)
        {
            await Read(await http.PostAsync(Action, new FormUrlEncodedContent(Form(button, fields))));
        }

        /// <summary>As Post, sent as multipart/form-data with files for the page's FileUploads (short ids).</summary>
        public async Task PostFiles(string button, (string Id, string FileName, byte[] Content)[] files, params (string Id, string Value)[] fields)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in Form(button, fields))
                content.Add(new StringContent(field.Value), field.Key);
            foreach (var (id, fileName, bytes) in files)
                content.Add(new ByteArrayContent(bytes), Name(id), fileName);
            await Read(await http.PostAsync(Action, content));
        }

        // where the page's form sends its fields
        Uri Action => new Uri(Address, Attr(Regex.Match(Html, "<form\\b[^>]*>").Value, "action") ?? "");

        Dictionary<string, string> Form(string button, (string Id, string Value)[] fields)
        {
            var form = Fields();
            foreach (var (id, value) in fields)
            {
                if (value == null) form.Remove(Name(id)); else form[Name(id)] = value;
            }
            if (button != null)
            {
                string name = Name(button);
                if (Regex.IsMatch(Html, "<input[^>]*type=\"(submit|image)\"[^>]*name=\"" + Regex.Escape(name) + "\"|<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*type=\"(submit|image)\""))
                    form[name] = "x";
                else
                {
                    form["__EVENTTARGET"] = name;
                    form["__EVENTARGUMENT"] = "";
                }
            }
            return form;
        }

        Dictionary<string, string> Fields()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, "\\bchecked\\b")) continue;
                form[name] = Attr(m.Value, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Groups[1].Value, "name");
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>").Cast<Match>().Select(o => o.Value).ToList();
                string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, "\\bselected\\b")) ?? options.FirstOrDefault();
                if (name != null && chosen != null) form[name] = Attr(chosen, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name != null) form[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return form;
        }

        static string Attr(string tag, string attr)
        {
            var m = Regex.Match(tag, "\\s" + attr + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        string Name(string id)
        {
            var m = Regex.Match(Html, "name=\"((?:[^\"]*\\$)?" + Regex.Escape(id) + ")\"");
            if (!m.Success) m = Regex.Match(Html, "__doPostBack\\((?:&#39;|')([^'&]*\\$" + Regex.Escape(id) + ")(?:&#39;|')");
            Assert.True(m.Success, "no control " + id + " on " + Address);
            return m.Groups[1].Value;
        }

        async Task Read(HttpResponseMessage r)
        {
            if (follow && (int)r.StatusCode / 100 == 3 && r.Headers.Location != null)
            {   // from https to http (a payment gateway's address) the handler does not follow; a browser does
                await Read(await http.GetAsync(new Uri(r.RequestMessage.RequestUri, r.Headers.Location)));
                return;
            }
            Address = r.RequestMessage.RequestUri;
            Bytes = await r.Content.ReadAsByteArrayAsync();
            Html = await r.Content.ReadAsStringAsync();
        }

        public string Page => Address.AbsolutePath;

        /// <summary>The short id of a control (by default the radio button) in the last grid row whose cells show all the texts.</summary>
        public string Row(string[] texts, string control = "rbDept")
        {
            foreach (Match row in Regex.Matches(Html, "<tr\\b.*?</tr>", RegexOptions.Singleline).Cast<Match>().Reverse())
            {
                var cells = Regex.Matches(row.Value, "<td\\b[^>]*>(.*?)</td>", RegexOptions.Singleline)
                    .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", "")).Trim()).ToList();
                var id = Regex.Match(row.Value, "\\$(\\w+\\$ctl\\d+\\$" + control + ")[\"&']");
                if (id.Success && texts.All(t => cells.Contains(t)))
                    return id.Groups[1].Value;
            }
            throw new Xunit.Sdk.XunitException("no row with " + string.Join(", ", texts) + " on " + Address);
        }

        /// <summary>Ticks the radio button of the grid row that shows the texts, as it posts back.</summary>
        public async Task Select(params string[] texts)
        {
            string radio = Row(texts);
            await Post(radio, (radio, "rbDept"));
        }

        /// <summary>The text of the alert the page's startup script shows ("" when none).</summary>
        public string Alert => Regex.Match(Html, "alert\\('([^']*)'\\)").Groups[1].Value;

        /// <summary>The text of the captcha image the current page shows (this browser's session), read by tests/CaptchaReader.</summary>
        public async Task<string> Captcha()
        {
            var src = Regex.Match(Html, "src=\"([^\"]*GenerateCaptcha\\.aspx[^\"]*)\"");
            Assert.True(src.Success, "no captcha on " + Address);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, await http.GetByteArrayAsync(new Uri(Address, WebUtility.HtmlDecode(src.Groups[1].Value))));
            string reader = Path.Combine(SiteFixture.Root, "tests", "CaptchaReader", "bin", "Debug", "net48", "CaptchaReader.exe");
            using var p = Process.Start(new ProcessStartInfo("mono", reader + " " + file) { RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            File.Delete(file);
            return text;
        }

        /// <summary>A browser signed in as the seeded administrator.</summary>
        public static async Task<Browser> Admin()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            return b;
        }

        public async Task SignIn(string email, string password)
        {
            await Get("Default.aspx");
            await Post("btnLogin", ("txtEmail", email), ("txtPwd", password));
        }
    }

    /// <summary>The site's database, for what a test sets up beside the pages or reads back (values as parameters).</summary>
    public static class Db
    {
        const string Connection = "server=127.0.0.1;port=3306;database=permits;uid=permits;pwd=permits;SslMode=None";

        public static object Scalar(string sql, params (string Name, object Value)[] args)
        {
            using var con = new MySqlConnection(Connection);
            con.Open();
            using var cmd = new MySqlCommand(sql, con);
            foreach (var (name, value) in args)
                cmd.Parameters.AddWithValue(name, value);
            return cmd.ExecuteScalar();
        }

        /// <summary>Scalar, asked again for up to 15 s until it gives a value: the payment gateway posts its results a moment later.</summary>
        public static object Wait(string sql, params (string Name, object Value)[] args)
        {
            for (var until = DateTime.Now.AddSeconds(15); ; System.Threading.Thread.Sleep(200))
            {
                object value = Scalar(sql, args);
                if (value != null && value != DBNull.Value || DateTime.Now > until)
                    return value;
            }
        }

        /// <summary>
        /// A transporter of its own for a test, active, as seed.sql makes them (password Transport@2024): a signed-in
        /// transporter is refused a second session for a minute, and the seeded one's applications are counted.
        /// </summary>
        public static string NewTransporter(string company)
        {
            string email = "t" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@haulage.example";
            Scalar("INSERT INTO transporter_reg (trans_comp_reg_no, transporter_name, transporter_type, contact_person, designation, " +
                   "address1, pobox, city, country, isd_code, contact_per_phone, mobile_number, contact_per_email, email_id, pwd, t_status, veh_reg_no) " +
                   "VALUES (@tin, @company, '1', @contact, 'Manager', 'Plot 1, Test Road', 'P.O. Box 1', 'Dar es Salaam', 'Tanzania', '+255', " +
                   "'754000009', '754000009', @email, @email, 'VHJhbnNwb3J0QDIwMjQ=', 'Active', 'english')",
                   ("@tin", "TIN-" + email.Substring(1, 9)), ("@company", company), ("@contact", company + " Contact"), ("@email", email));
            return email;
        }

        /// <summary>An active employee of a test's own (password Officer@2024) at a designation and its desk; a police one at the weighbridge wb.</summary>
        public static string NewEmployee(string designation, int desk, string name = null, string mobile = "255700000099", string wb = null)
        {
            string u = Guid.NewGuid().ToString("N").Substring(0, 10), email = "e" + u + "@ministry.example";
            Scalar("INSERT INTO emp_details (emp_no, full_name, email_id, pwd, designation, status_code, department, workstation, mobile_number, emp_active, " +
                   "region_id, region_name, wbs_id, wbs_name, wb_id, wb_name) VALUES (@no, @name, @email, 'T2ZmaWNlckAyMDI0', @d, @c, 'Abnormal Loads', 'Kimara', @m, 'Active', " +
                   "@r, @rn, @r, @wbs, @wb, @wbn)",
                   ("@no", "E-" + u), ("@name", name ?? designation + " " + u), ("@email", email), ("@d", designation), ("@c", desk), ("@m", mobile),
                   ("@r", wb == null ? null : (object)1), ("@rn", wb == null ? null : "Dar es Salaam"), ("@wbs", wb == null ? null : "Kimara"),
                   ("@wb", wb), ("@wbn", wb == null ? null : wb + " Weighbridge"));
            return email;
        }

        /// <summary>An application of the transporter at a status, set up beside the pages: a 26 t transformer, Dar es Salaam to Dodoma via Morogoro.</summary>
        public static (long Id, string No) NewApplication(string transporter, string status, string axles = "1+2+2")
        {
            string no = "APP-T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            long id = Convert.ToInt64(Scalar("INSERT INTO permit_apply (permit_app_no, transporter_id, posted_date, status, cargo_type, cargo_name, cargo_details, " +
                "axle_configuration, total_length, total_width, total_height, total_weight, route_from, route_to, route_via, audit_date) SELECT @n, transporter_id, NOW(), @s, " +
                "'1', 1, 'Transformer', @x, 20, 3.2, 4.2, 26000, 'Dar es Salaam', 'Dodoma', 'Morogoro', NOW() FROM transporter_reg WHERE email_id = @e; SELECT LAST_INSERT_ID()",
                ("@n", no), ("@s", status), ("@x", axles), ("@e", transporter)));
            return (id, no);
        }
    }

    /// <summary>What a downloaded file holds, for the tests of the PDF and Excel exports.</summary>
    public static class Download
    {
        /// <summary>The text of a PDF: its content streams, uncompressed where they are FlateDecode.</summary>
        public static string PdfText(byte[] pdf)
        {
            string raw = Encoding.Latin1.GetString(pdf);
            var text = new StringBuilder(raw);
            foreach (Match m in Regex.Matches(raw, "stream\r?\n"))
            {
                try
                {
                    using var z = new ZLibStream(new MemoryStream(pdf, m.Index + m.Length, pdf.Length - m.Index - m.Length), CompressionMode.Decompress);
                    using var r = new StreamReader(z, Encoding.Latin1);
                    text.Append(r.ReadToEnd());
                }
                catch (InvalidDataException) { }
            }
            return text.ToString();
        }

        /// <summary>The shared strings and the first sheet of a workbook.</summary>
        public static string XlsxText(byte[] xlsx)
        {
            using var zip = new ZipArchive(new MemoryStream(xlsx));
            return string.Concat(new[] { "xl/sharedStrings.xml", "xl/worksheets/sheet1.xml" }
                .Select(n => new StreamReader(zip.GetEntry(n).Open()).ReadToEnd()));
        }
    }
}
