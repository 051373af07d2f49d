using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    // Seeded accounts (README): admin, an office employee (ALC), a police employee, a transporter and a
    // transporter kept for the lockout. The tests of one collection run one after another.
    [Collection("site")]
    public class SignInTests
    {
        [Fact]
        public async Task Plain_http_moves_to_https()
        {
            // The 302 itself is seen only when redirects are not followed. The absolute address
            // bypasses BaseAddress.
            var r = await new Browser(followRedirects: false).Get("http://127.0.0.1/Default.aspx");
            Assert.Equal(HttpStatusCode.Found, r.StatusCode);
            Assert.Equal("https://127.0.0.1/Default.aspx", r.Headers.Location.ToString());
        }

        [Fact]
        public async Task Admin_lands_on_the_dashboard_and_sign_out_ends_the_session()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            Assert.Equal("/Admin/Dashboard.aspx", b.Page);
            Assert.Contains("fill('desig', [\"ALC\"", b.Html);
            Assert.Contains(">Haulage Example Ltd</option>", b.Html);

            await b.Get("Admin/Logout.aspx");
            Assert.Equal("/Default.aspx", b.Page);
            // After sign-out the dashboard redirects to the sign-in page.
            await b.Get("Admin/Dashboard.aspx");
            Assert.Equal("/Default.aspx", b.Page);
        }

        [Fact]
        public async Task Office_employee_lands_on_the_desk_and_sign_out_frees_the_account()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            Assert.Equal("/Admin/Employee/Dashboard.aspx", b.Page);
            Assert.Contains((string)Db.Scalar("SELECT p.permit_app_no FROM permit_apply p JOIN application_status s ON s.application_no = p.application_no " +
                "WHERE s.status_id = 1 ORDER BY p.application_no DESC LIMIT 1"), b.Html);   // the newest application on the ALC desk (10 a page)
            Assert.Contains("href='Outbox.aspx'", b.Html);  // a screen the ALC's access rights give

            await b.Get("Admin/Employee/Logout.aspx");
            Assert.Equal("/Default.aspx", b.Page);
            await b.Get("Admin/Employee/Dashboard.aspx");
            Assert.Equal("/Default.aspx", b.Page);

            // signed out, the single-session flag is down: signing in again works at once
            await b.SignIn("officer@ministry.example", "Officer@2024");
            Assert.Equal("/Admin/Employee/Dashboard.aspx", b.Page);
            await b.Get("Admin/Employee/Logout.aspx");
        }

        [Fact]
        public async Task Police_lands_on_the_permit_search()
        {
            var b = new Browser();
            await b.SignIn("police@ministry.example", "Police@2024");
            Assert.Equal("/Pcheck/SearchPermit.aspx", b.Page);
            Assert.Contains("Dar es Salaam: Kimara: Kimara Weighbridge", b.Html);

            // A permit number the seed does not contain.
            await b.Post("btnSearch", ("txtSearch", "EAC-EP9999"));
            Assert.Contains("Permit number not exist", b.Html);
            // The police account signs out through the employee logout.
            await b.Get("Admin/Employee/Logout.aspx");
            Assert.Equal("/Default.aspx", b.Page);
        }

        [Fact]
        public async Task Transporter_lands_on_the_dashboard_and_a_second_session_is_refused()
        {
            var b = new Browser();
            await b.SignIn("transporter@haulage.example", "Transport@2024");
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            Assert.Contains("Neema Transporter", b.Html);
            Assert.Contains("'>3</a>", b.Html);             // all three seeded applications
            Assert.Contains("href='Inbox.aspx'", b.Html);    // the menu the master builds

            var other = new Browser();
            // A second Browser has its own cookies, so this is a new session while the first one
            // is still open. This account stays refused for a while after this test.
            await other.SignIn("transporter@haulage.example", "Transport@2024");
            Assert.Equal("/Default.aspx", other.Page);
            Assert.Contains("You are already logged in", other.Html);
        }

        [Fact]
        public async Task Wrong_passwords_are_refused_and_the_fourth_try_is_locked()
        {
            var b = new Browser();
            // The order matters: three wrong tries block the account. This account is used only
            // here because it stays blocked.
            await b.SignIn("lockout@haulage.example", "wrong-1");
            Assert.Contains("two attempts left", b.Html);
            await b.SignIn("lockout@haulage.example", "wrong-2");
            Assert.Contains("one attempts left", b.Html);
            await b.SignIn("lockout@haulage.example", "wrong-3");
            Assert.Contains("Your account has been blocked", b.Html);

            // The right password is refused as well while the block lasts.
            await b.SignIn("lockout@haulage.example", "Lockout@2024");
            Assert.Equal("/Default.aspx", b.Page);
            Assert.Contains("Your account has been blocked, Wait 15 Minutes", b.Html);
        }

        [Fact]
        public async Task Wrong_admin_password_and_unknown_email_are_refused()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "not-the-password");
            Assert.Equal("/Default.aspx", b.Page);
            Assert.Contains("Please enter correct password", b.Html);

            // An unknown e-mail gets a different message from a wrong password.
            await b.SignIn("nobody@nowhere.example", "whatever");
            Assert.Contains("Please register before login", b.Html);
        }

        [Fact]
        public async Task Error_page_links_home()
        {
            var b = new Browser();
            // The error page opens without signing in.
            await b.Get("CustomEx.aspx");
            Assert.Contains("an error has occurred", b.Html);
            Assert.Contains("<a href='Default.aspx'>", b.Html);
        }
    }
}
