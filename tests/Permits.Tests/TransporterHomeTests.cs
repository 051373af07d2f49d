using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // The transporter's own pages: inbox, applications to update, notices, templates and the language switch.
    [Collection("site")]
    public class TransporterHomeTests
    {
        /// <summary>
        /// Notice documents are read from the Notifications folder under the site's uploads, so the
        /// test writes its file there and deletes it afterwards.
        /// </summary>
        static readonly string NoticeDir = Path.Combine(Uploads, "Notifications");

        /// <summary>
        /// Creates an application and fills in its cargo, one status row and a one-day weight
        /// ticket. The status row is keyed by the application id, but the weight ticket by the
        /// application number.
        /// </summary>
        static (long Id, string No) Apply(string email, string status, string statusText, int cargo, string details)
        {
            var (id, no) = Db.NewApplication(email, status);
            Db.Scalar("UPDATE permit_apply SET cargo_name = @c, cargo_details = @d WHERE application_no = @a", ("@c", cargo), ("@d", details), ("@a", id));
            Db.Scalar("INSERT INTO application_status (application_no, status, status_id, comments_from) VALUES (@a, @s, 0, 'ALC')", ("@a", id), ("@s", statusText));
            Db.Scalar("INSERT INTO weight_ticket_gvm (permit_app_no, pdays) VALUES (@n, 1)", ("@n", no));
            return (id, no);
        }

        [Fact]
        public async Task Inbox_and_update_list_show_his_applications_and_open_them()
        {
            string email = Db.NewTransporter("Inbox Haulage");
            var returned = Apply(email, "Return to Applicant", "Applicant", 3, "Two wind turbine blades");
            var moving = Apply(email, "Forward to ALE", "Forward to ALE", 1, "Transformer");
            // Redirects are not followed, so after a postback the page holds the redirect target
            // and the test can check which page the row would open.
            var b = new Browser(followRedirects: false);
            await b.SignIn(email, "Transport@2024");

            await b.Get("Permit/Inbox.aspx");
            // Cargo code 3 is the one shown as "Others".
            Assert.Contains(">Two wind turbine blades</td>", b.Html);   // cargo "Others" shows its details
            Assert.Contains("<td>In Process</td>", b.Html);                // "Forward to ALE" as the transporter sees it
            // The internal status text must never reach the transporter's pages.
            Assert.DoesNotContain("Forward to ALE", b.Html);
            await b.Post(b.Row(new[] { returned.No }, "lnkView"));
            Assert.Contains("UpdatePermit.aspx?pID=" + Id(returned.Id), b.Html);
            // The postback left the inbox, so it is loaded again before the next row is clicked.
            await b.Get("Permit/Inbox.aspx");
            await b.Post(b.Row(new[] { moving.No }, "lnkView"));
            // An application still in process opens read-only, while a returned one opens for
            // update.
            Assert.Contains("ViewPermit.aspx?pID=" + Id(moving.Id), b.Html);

            await b.Get("Permit/EditApplications.aspx");
            // Only applications returned to the applicant can be updated.
            Assert.DoesNotContain(moving.No, b.Html);
            await b.Post(b.Row(new[] { returned.No }, "lnkView"));
            Assert.Contains("UpdatePermit.aspx?pID=" + Id(returned.Id), b.Html);
        }

        [Fact]
        public async Task The_notices_page_lists_his_returned_approved_and_issued_applications()
        {
            string email = Db.NewTransporter("Listed Haulage");
            var returned = Db.NewApplication(email, "Return to Applicant");
            var approved = Db.NewApplication(email, "Approved for Payment");
            var b = new Browser();
            await b.SignIn(email, "Transport@2024");
            await b.Get("Permit/SetupNotify.aspx");
            Assert.Contains(">" + returned.No + "</a>", b.Html);
            Assert.Contains(">" + approved.No + "</a>", b.Html);
            // The issued section is left out of the page when there is nothing to list.
            Assert.DoesNotContain("<legend>Permit issued</legend>", b.Html);   // none issued: that list stays hidden

            // This one is created after the first load, so the page is loaded again to show the
            // issued list appearing.
            var issued = Db.NewApplication(email, "Issued Permit");
            await b.Get("Permit/SetupNotify.aspx");
            Assert.Contains(">" + issued.No + "</a>", b.Html);
        }

        [Fact]
        public async Task Notices_in_force_are_listed_and_their_document_downloads()
        {
            // The random tag keeps this run's rows and file apart from other runs, and the cleanup
            // matches on it.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), file = "notice-" + tag + ".txt";
            File.WriteAllText(Path.Combine(NoticeDir, file), "Bridge closed " + tag);
            const string add = "INSERT INTO notifications (title, descrip, days, effective_date, expired_date, doc1_ct, doc1_filename) VALUES (@t, 'A notice', 2, @f, @u, 'text/plain', @d)";
            Db.Scalar(add, ("@t", "In force " + tag), ("@f", DateTime.Now.AddDays(-1)), ("@u", DateTime.Now.AddDays(1)), ("@d", file));
            // The first notice runs from yesterday to tomorrow. The second ended yesterday and
            // must not be listed.
            Db.Scalar(add, ("@t", "Expired " + tag), ("@f", DateTime.Now.AddDays(-3)), ("@u", DateTime.Now.AddDays(-1)), ("@d", file));
            try
            {
                var b = new Browser();
                await b.SignIn(Db.NewTransporter("Notice Haulage"), "Transport@2024");
                // The page reached after sign-in flags a notice that is in force.
                Assert.Contains("Notice <img src='/Images/new_blink.gif' />", b.Html);
                await b.Get("Permit/SetupNotify.aspx");
                Assert.Contains("In force " + tag, b.Html);
                Assert.DoesNotContain("Expired " + tag, b.Html);
                // Finds the lnkEDoc link shown next to this file name and posts it back. The
                // response body is the document itself.
                await b.Post(Regex.Match(b.Html, "(lnkEDoc\\d+)\" [^>]*>" + Regex.Escape(file) + "<").Groups[1].Value);
                Assert.Equal("Bridge closed " + tag, b.Html);
            }
            finally
            {
                // Both titles end in a space and the tag, so one LIKE removes both rows.
                Db.Scalar("DELETE FROM notifications WHERE title LIKE @t", ("@t", "% " + tag));
                File.Delete(Path.Combine(NoticeDir, file));
            }
        }

        [Fact]
        public async Task Templates_download_and_the_pages_switch_to_Swahili_and_back()
        {
            string email = Db.NewTransporter("Language Haulage");
            var b = new Browser();
            await b.SignIn(email, "Transport@2024");
            await b.Get("Permit/Templates.aspx");
            await b.Post("lnkAdvg");
            // The download is a PDF, so the body starts with the "%PDF" header.
            Assert.StartsWith("%PDF", b.Html);

            await b.Get("Permit/Templates.aspx");
            await b.Post("lnkSwahili");
            Assert.Contains(">Violezo</span>", b.Html);
            Assert.Contains(">Polisi</a>", b.Html);
            Assert.Contains("<span class='menu-title'>Dashibodi</span>", b.Html);
            // The chosen language carries over to other pages.
            await b.Get("Permit/Inbox.aspx");
            Assert.Contains("<span class='menu-title'>Sanduku la Barua</span>", b.Html);
            await b.Post("lnkEnglish");
            Assert.Contains("<span class='menu-title'>Inbox</span>", b.Html);
            // The language choice is stored in the transporter's veh_reg_no column.
            Assert.Equal("english", Db.Scalar("SELECT veh_reg_no FROM transporter_reg WHERE email_id = @e", ("@e", email)));
        }
    }
}
