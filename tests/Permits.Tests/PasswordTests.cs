using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so these tests do not race over the
    /// shared accounts, the mail folder or the password changes.
    /// </summary>
    [Collection("site")]
    public class PasswordTests
    {
        [Fact]
        public async Task Forgot_password_mails_the_password_and_refuses_an_unknown_email()
        {
            // One second back, so a mail written in the test's first second still passes the Since
            // filter.
            var before = DateTime.UtcNow.AddSeconds(-1);
            var b = new Browser();
            await b.Get("Permit/ForgotPassword.aspx");
            await b.Post("btnReg", ("txtEmail", "transporter@haulage.example"));
            Assert.Equal("/Permit/PasswordSent.aspx", b.Page);

            // Single fails if the address got no mail or more than one since the start.
            var mail = Since(MailDir, before).Single(m => m.Contains("transporter@haulage.example"));
            Assert.Contains("EPermit Password Recovery", mail);
            Assert.Contains("Your Password: Transport@2024", mail);

            // The form is loaded again because the previous post left the browser on the
            // confirmation page.
            await b.Get("Permit/ForgotPassword.aspx");
            await b.Post("btnReg", ("txtEmail", "nobody@nowhere.example"));
            Assert.Contains("Email is not in our records", b.Html);
        }

        [Fact]
        public async Task Admin_changes_the_password_and_signs_in_with_the_new_one()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            await b.Get("Admin/ChangePassword.aspx");
            await b.Post("btnReg", ("txtCurrent", "not-it"), ("txtPass", "Fresh@2025"), ("txtConfirm", "Fresh@2025"));
            Assert.Contains("You entered wrong current password", b.Html);

            await b.Post("btnReg", ("txtCurrent", "Admin@2024"), ("txtPass", "Fresh@2025"), ("txtConfirm", "Fresh@2025"));
            Assert.Contains("Password successfully changed", b.Html);
            // The finally restores the seeded password, which other tests still use to sign in.
            try
            {
                // A second browser signs in with a fresh session, apart from b's.
                var again = new Browser();
                await again.SignIn("admin@ministry.example", "Admin@2024");
                Assert.Contains("Please enter correct password", again.Html);
                await again.SignIn("admin@ministry.example", "Fresh@2025");
                Assert.Equal("/Admin/Dashboard.aspx", again.Page);
            }
            finally
            {
                await b.Get("Admin/ChangePassword.aspx");
                await b.Post("btnReg", ("txtCurrent", "Fresh@2025"), ("txtPass", "Admin@2024"), ("txtConfirm", "Admin@2024"));
            }
        }

        [Fact]
        public async Task Employee_change_password_refuses_a_wrong_current_or_an_unchanged_password()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/ChangePassword.aspx");
                Assert.Contains("ALC - ", b.Html);
                await b.Post("btnReg", ("txtCurrent", "not-it"), ("txtPass", "Fresh@2025"), ("txtConfirm", "Fresh@2025"));
                Assert.Contains("You entered wrong current password", b.Html);
                // A correct current password with an unchanged new one is refused, so this test
                // never changes the password and needs no restore.
                await b.Post("btnReg", ("txtCurrent", "Officer@2024"), ("txtPass", "Officer@2024"), ("txtConfirm", "Officer@2024"));
                Assert.Contains("Current password and new password should not be same", b.Html);
            }
            finally
            {
                // Signing out frees the seeded officer's single session for other tests.
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Reports_portal_refuses_a_wrong_password_or_user_and_signs_out()
        {
            var b = new Browser();
            await b.Get("ZALVATIA_Reports.aspx");
            await b.Post("btnLogin", ("txtEmail", Id("reports@portal.example")), ("txtPwd", Id("wrong")));
            Assert.Contains("Please enter correct password", b.Html);
            await b.Post("btnLogin", ("txtEmail", Id("someone@else.example")), ("txtPwd", Id("wrong")));
            Assert.Contains("Please enter valid user ID", b.Html);

            await b.Get("RALRERIA/Logout.aspx");
            Assert.Equal("/ZALVATIA_Reports.aspx", b.Page);
        }
    }
}
