using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    // Setup of SMS, SMTP, e-mail and SMS texts, terms, notices, language, transporter activation, queries and templates.
    // Rows a test makes carry a unique text and go in a finally; settings a test changes are put back there.
    [Collection("site")]
    public class MessagingSetupTests
    {
        /// <summary>
        /// Eight hex characters of a new GUID keep texts made by different runs apart.
        /// </summary>
        static string Unique(string what) => what + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>True when the validator shows its message (a valid one is rendered hidden).</summary>
        static bool Shown(Browser b, string validator) =>
            Regex.IsMatch(b.Html, "<span id=\"\\w*_" + validator + "\" style=\"color:Red;\">");

        /// <summary>A day in the pattern the page's date picker writes (the server's short date).</summary>
        static string Day(Browser b, DateTime day)
        {
            // The pattern is the quoted string, HTML-encoded as &#39;, in front of .replace in the
            // picker's script. When no match is found the pattern is empty and every date posted
            // is empty.
            string pattern = Regex.Match(b.Html, "&#39;([^&]*)&#39;\\.replace").Groups[1].Value;
            // yyyy is replaced before MM and dd, so with dd/MM/yyyy the day comes first and the
            // year is written out in four digits.
            return pattern.Replace("yyyy", day.ToString("yyyy")).Replace("MM", day.ToString("MM")).Replace("dd", day.ToString("dd"));
        }

        static async Task<string> PasswordMail(string email)
        {
            // One second of slack for the clock. Single fails if no mail, or more than one mail,
            // reaches the address in that time.
            var before = DateTime.UtcNow.AddSeconds(-1);
            var p = new Browser();
            await p.Get("Permit/ForgotPassword.aspx");
            await p.Post("btnReg", ("txtEmail", email));
            // Only mail sent since the request began is searched, so older mail to others does not
            // count.
            return SiteFixture.Since(SiteFixture.MailDir, before).Single(m => m.Contains("To: " + email));
        }

        [Fact]
        public async Task Sender_set_on_the_smtp_screen_sends_the_next_mail()
        {
            var b = await Browser.Admin();
            Assert.Contains("Admin/SetupSMTP.aspx", b.Html);
            string email = Db.NewTransporter("Smtp Haulage");
            try
            {
                await b.Get("Admin/SetupSMTP.aspx");
                await b.Select("no-reply@permits.example");
                await b.Post("btnUpdate", ("txtEmail", "permits.desk@ministry.example"));
                Assert.Contains("Successfully updated", b.Html);

                Assert.Contains("From: permits.desk@ministry.example", await PasswordMail(email));
            }
            finally
            {
                // Sets back the sender the other tests expect on row 1.
                Db.Scalar("UPDATE smtp_settings SET from_address = 'no-reply@permits.example' WHERE sno = 1");
            }
        }

        [Fact]
        public async Task Email_text_the_officer_sets_is_the_body_of_the_password_mail()
        {
            string text = Unique("Your EPermit password follows.");
            string email = Db.NewTransporter("Text Haulage");
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                Assert.Contains("href='SetupEText.aspx'", b.Html);
                await b.Get("Admin/Employee/SetupEText.aspx");
                await b.Post("ddlFlow", ("ddlFlow", "2"));
                // Flow 2 already has a text, so the page offers an update rather than an add.
                Assert.DoesNotContain("btnSubmit", b.Html);        // the flow has its text: it is changed, not added
                await b.Post("btnUpdate", ("txtDays", text));
                Assert.Contains("Successfully updated", b.Html);
                // The update records the officer in audit_by; the finally clears it again along
                // with the text.
                Assert.Equal(2L, Db.Scalar("SELECT audit_by FROM email_text WHERE e_text = @t", ("@t", text)));

                Assert.Contains(text, await PasswordMail(email));
            }
            finally
            {
                Db.Scalar("UPDATE email_text SET e_text = 'Dear user, you asked for your EPermit password.', audit_by = NULL WHERE flow_id = '2'");
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Sms_settings_are_added_changed_and_deleted()
        {
            // The space Unique adds is removed, so the username is a single word.
            string user = Unique("gateway").Replace(" ", "");
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupSMS.aspx");
                await b.Post("btnSubmit", ("txtUname", user), ("txtPass", "Gw@2024"), ("txtFrom", "PERMITS"), ("txtMobile", "http://127.0.0.1:8086/sms"));
                Assert.Contains("SMS settings successfully added", b.Html);

                await b.Get("Admin/SetupSMS.aspx");
                await b.Select(user);
                Assert.Contains("value=\"Gw@2024\"", b.Html);       // the stored password comes back decoded
                await b.Post("btnUpdate", ("txtFrom", "ALPS"));
                Assert.Contains("Successfully updated", b.Html);
                Assert.Equal("ALPS", Db.Scalar("SELECT from_address FROM sms_settings WHERE username = @u", ("@u", user)));
                Assert.Equal("R3dAMjAyNA==", Db.Scalar("SELECT pwd FROM sms_settings WHERE username = @u", ("@u", user)));

                await b.Get("Admin/SetupSMS.aspx");
                await b.Select(user);
                await b.Post("btnDelete");
                Assert.Contains("Existing sms settings successfully deleted", b.Html);
                Assert.Null(Db.Scalar("SELECT sno FROM sms_settings WHERE username = @u", ("@u", user)));
            }
            finally
            {
                Db.Scalar("DELETE FROM sms_settings WHERE username = @u", ("@u", user));
            }
        }

        [Fact]
        public async Task Sms_text_of_a_flow_is_added_then_changed_from_the_flow_list()
        {
            string text = Unique("Comments on your application"), changed = Unique("New comments");
            // the flow's texts of others are kept aside, so that the flow has none
            string aside = Db.Scalar("SELECT GROUP_CONCAT(sno) FROM sms_text WHERE flow_id = '16' AND history IS NULL") as string;
            // Marking the texts as history leaves flow 16 with none, so the page offers an add.
            Db.Scalar("UPDATE sms_text SET history = 'yes' WHERE flow_id = '16' AND history IS NULL");
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupSText.aspx");
                await b.Post("ddlFlow", ("ddlFlow", "16"));
                await b.Post("btnSubmit", ("txtDays", text));
                Assert.Contains("SMS text successfully added", b.Html);

                await b.Get("Admin/SetupSText.aspx");
                Assert.Contains("Comments to the applicant", b.Html);   // the grid names the flow
                await b.Post("ddlFlow", ("ddlFlow", "16"));
                Assert.Contains(text, b.Html);
                Assert.DoesNotContain("btnSubmit", b.Html);
                await b.Post("btnUpdate", ("txtDays", changed));
                Assert.Contains("Successfully updated", b.Html);
                // The change is made in place, leaving exactly one current text for the flow.
                Assert.Equal(changed, Db.Scalar("SELECT e_text FROM sms_text WHERE flow_id = '16' AND history IS NULL"));
            }
            finally
            {
                Db.Scalar("DELETE FROM sms_text WHERE e_text IN (@a, @b)", ("@a", text), ("@b", changed));
                if (aside != null)
                    Db.Scalar("UPDATE sms_text SET history = NULL WHERE FIND_IN_SET(sno, @s)", ("@s", aside));
            }
        }

        [Fact]
        public async Task Changed_terms_keep_the_old_text_as_history()
        {
            string text = Unique("Carry the permit in the cab."), changed = Unique("Carry the permit and the escort papers.");
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupTText.aspx");
                await b.Post("btnSubmit", ("txtDays", text));
                Assert.Contains("Terms text successfully added", b.Html);

                await b.Get("Admin/SetupTText.aspx");
                await b.Select(text);
                await b.Post("btnUpdate", ("txtDays", changed));
                Assert.Contains("Successfully updated", b.Html);
                // The old text is kept, marked as history, and the list shows only the current
                // one.
                Assert.Equal("yes", Db.Scalar("SELECT history FROM terms_of_use WHERE e_text = @t", ("@t", text)));

                await b.Get("Admin/SetupTText.aspx");
                Assert.Contains(changed, b.Html);
                Assert.DoesNotContain(text, b.Html);
            }
            finally
            {
                Db.Scalar("DELETE FROM terms_of_use WHERE e_text IN (@a, @b)", ("@a", text), ("@b", changed));
            }
        }

        [Fact]
        public async Task Notice_is_shown_for_its_days_and_serves_its_document()
        {
            string title = Unique("Road works on the A7");
            string file = null;
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupNotify.aspx");
                await b.Post("btnSubmit", ("txtTitle", title), ("txtDesc", "Expect delays near Mikumi."), ("txtDays", "5"), ("txtFDate", Day(b, DateTime.Today)));
                Assert.Contains("New notification successfully added", b.Html);
                long sno = (long)Db.Scalar("SELECT sno FROM notifications WHERE title = @t", ("@t", title));
                // The expiry date is the from date plus the number of days: five days from today.
                Assert.Equal(DateTime.Today.AddDays(5), (DateTime)Db.Scalar("SELECT expired_date FROM notifications WHERE sno = @s", ("@s", sno)));

                // its document, as an upload leaves it in the upload folder
                file = Path.Combine(SiteFixture.Uploads, "Notifications", sno + "_detour.pdf");
                // The file is written as an upload would leave it, and the row is pointed at it.
                File.WriteAllText(file, "%PDF-1.4 detour map");
                Db.Scalar("UPDATE notifications SET doc1_ct = 'application/pdf', doc1_filename = @f WHERE sno = @s", ("@f", sno + "_detour.pdf"), ("@s", sno));
                await b.Get("Admin/SetupNotify.aspx");
                await b.Select(title);
                await b.Post("lnkEDoc1");
                // The download serves the file's bytes unchanged.
                Assert.Equal("%PDF-1.4 detour map", Encoding.ASCII.GetString(b.Bytes));

                await b.Get("Admin/SetupNotify.aspx");
                await b.Select(title);
                await b.Post("btnDelete");
                Assert.Contains("Successfully deleted", b.Html);
                Assert.Null(Db.Scalar("SELECT sno FROM notifications WHERE title = @t", ("@t", title)));
            }
            finally
            {
                Db.Scalar("DELETE FROM notifications WHERE title = @t", ("@t", title));
                if (file != null) File.Delete(file);
            }
        }

        [Fact]
        public async Task Swahili_caption_of_the_transporter_menu_is_changed()
        {
            string before = (string)Db.Scalar("SELECT templates FROM language_menu ORDER BY sno LIMIT 1");
            string caption = Unique("Violezo vya Barua");
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupLanguage.aspx");
                await b.Post("ddlPage", ("ddlPage", "Menu"));
                Assert.Contains("value=\"" + before + "\"", b.Html);
                await b.Post("btnMUpdate", ("txtMTemp", caption));
                Assert.Contains("Language settings successfully updated", b.Html);
                Assert.Equal(caption, Db.Scalar("SELECT templates FROM language_menu ORDER BY sno LIMIT 1"));
            }
            finally
            {
                Db.Scalar("UPDATE language_menu SET templates = @t", ("@t", before));
            }
        }

        [Fact]
        public async Task Activated_transporter_signs_in_with_the_given_password()
        {
            // A new address each run, so the insert never meets an existing transporter.
            string email = "p" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@haulage.example";
            Db.Scalar("INSERT INTO transporter_reg (transporter_name, contact_person, email_id, pwd, t_status) VALUES ('Pending Haulage', 'Pending Contact', @e, 'eA==', 'InActive')", ("@e", email));
            var b = await Browser.Admin();
            await b.Get("Admin/ActEmail.aspx");
            await b.Post(b.Row(new[] { email }, "lnkView"));
            Assert.Contains("Email successfully activated", b.Html);
            Assert.Equal("Active", Db.Scalar("SELECT t_status FROM transporter_reg WHERE email_id = @e", ("@e", email)));

            var t = new Browser();
            // The sign-in uses 12345678, not the pwd inserted above; the test rests on activation
            // setting this password.
            await t.SignIn(email, "12345678");
            Assert.Equal("/Permit/Dashboard.aspx", t.Page);
        }

        [Fact]
        public async Task Query_exports_the_applications_of_the_dates_to_excel()
        {
            var b = await Browser.Admin();
            await b.Get("Admin/SetupQuery.aspx");
            // from before the seed's first start, whenever that was, to today
            await b.Post("btnSubmit", ("txtFDate", Day(b, new DateTime(2020, 1, 1))), ("txtTDate", Day(b, DateTime.Today)), ("rblTables", "4"));

            string cells = Download.XlsxText(b.Bytes);
            Assert.Contains("APP-0001", cells);
            Assert.Contains("Low Bed Trailer", cells);       // the vehicle type, by its id
            Assert.Contains(">T 303 CCC<", cells);           // the application's first vehicle
        }

        [Fact]
        public async Task Templates_are_downloaded()
        {
            var b = await Browser.Admin();
            await b.Get("Admin/Templates.aspx");
            await b.Post("lnkAdvg");
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(b.Bytes, 0, 4));
        }

        [Fact]
        public async Task Empty_past_or_reversed_input_and_an_update_without_a_row_are_refused()
        {
            var b = await Browser.Admin();
            await b.Get("Admin/SetupSMTP.aspx");
            await b.Select("no-reply@permits.example");
            await b.Post("btnUpdate", ("txtEmail", ""));
            // An empty sender fails the required validator, and the stored sender stays as it was.
            Assert.True(Shown(b, "rfvEmail"));
            Assert.Equal("no-reply@permits.example", Db.Scalar("SELECT from_address FROM smtp_settings WHERE sno = 1"));

            await b.Get("Admin/SetupSMTP.aspx");
            // An update with no row selected is refused, whatever the fields hold.
            await b.Post("btnUpdate", ("txtEmail", "x@permits.example"), ("txtAdd", "127.0.0.1"), ("txtPort", "587"), ("txtUname", "x"), ("txtPass", "x"), ("rblSSL", "false"));
            Assert.Contains("Please select the smtp settings", b.Html);

            string title = Unique("Old notice");
            await b.Get("Admin/SetupNotify.aspx");
            // A from date in the past fails cmpFDate, and no notice is stored.
            await b.Post("btnSubmit", ("txtTitle", title), ("txtDesc", "x"), ("txtDays", "2"), ("txtFDate", Day(b, DateTime.Today.AddDays(-2))));
            Assert.True(Shown(b, "cmpFDate"));
            Assert.Null(Db.Scalar("SELECT sno FROM notifications WHERE title = @t", ("@t", title)));

            await b.Get("Admin/SetupQuery.aspx");
            // A to date before the from date fails cmpVal.
            await b.Post("btnSubmit", ("txtFDate", Day(b, DateTime.Today)), ("txtTDate", Day(b, DateTime.Today.AddDays(-3))), ("rblTables", "4"));
            Assert.True(Shown(b, "cmpVal"));
            // A valid range three years back holds no applications.
            await b.Post("btnSubmit", ("txtFDate", Day(b, DateTime.Today.AddYears(-3))), ("txtTDate", Day(b, DateTime.Today.AddYears(-3))), ("rblTables", "4"));
            Assert.Contains("No data found", b.Html);
        }

        [Fact]
        public async Task Email_text_in_use_by_a_weight_ticket_is_not_deleted()
        {
            string text = Unique("Your payment receipt is attached.");
            Db.Scalar("INSERT INTO email_text (flow_id, e_text) VALUES ('5', @t)", ("@t", text));
            long sno = (long)Db.Scalar("SELECT sno FROM email_text WHERE e_text = @t", ("@t", text));
            // The ticket refers to the text by its sno. Its permit_app_no holds the unique text so
            // the cleanup can find it.
            Db.Scalar("INSERT INTO weight_ticket_gvm (permit_app_no, etext) VALUES (@a, @s)", ("@a", text), ("@s", sno));
            try
            {
                var b = await Browser.Admin();
                await b.Get("Admin/SetupEText.aspx");
                await b.Select(text);
                await b.Post("btnDelete");
                Assert.Contains("Email text is mapped with application", b.Html);
                Assert.NotNull(Db.Scalar("SELECT sno FROM email_text WHERE sno = @s", ("@s", sno)));
            }
            finally
            {
                // The ticket is removed first, as it refers to the text.
                Db.Scalar("DELETE FROM weight_ticket_gvm WHERE permit_app_no = @a", ("@a", text));
                Db.Scalar("DELETE FROM email_text WHERE sno = @s", ("@s", sno));
            }
        }

        [Fact]
        public async Task Officer_setup_screens_follow_the_designation_rights()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                foreach (var page in new[] { "SetupSMS", "SetupSMTP", "SetupSText", "SetupTText", "SetupNotify", "SetupLanguage", "ActEmail", "SetupQuery" })
                    Assert.Contains("href='" + page + ".aspx'", b.Html);

                // With delete taken away, the page still offers adding but hides deleting.
                Db.Scalar("UPDATE access_rights SET r_delete = 'N' WHERE sno = 1800");
                await b.Get("Admin/Employee/SetupSMS.aspx");
                Assert.Contains("btnSubmit", b.Html);
                Assert.DoesNotContain("btnDelete", b.Html);

                // With add, update and view all off, the page sends the officer back to his
                // dashboard.
                Db.Scalar("UPDATE access_rights SET r_add = 'N', r_update = 'N', r_view = 'N' WHERE sno = 1800");
                await b.Get("Admin/Employee/SetupSMS.aspx");
                Assert.Equal("/Admin/Employee/Dashboard.aspx", b.Page);
            }
            finally
            {
                // All four rights are restored, whatever point the test reached.
                Db.Scalar("UPDATE access_rights SET r_add = 'Y', r_update = 'Y', r_delete = 'Y', r_view = 'Y' WHERE sno = 1800");
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }
    }
}
