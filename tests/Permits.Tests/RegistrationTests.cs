using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // A transporter registers himself (Permit/Registration), activates the account from the mail's link, signs in
    // and changes his details (Permit/UpdateInfo).
    [Collection("site")]
    public class RegistrationTests
    {
        /// <summary>
        /// 'Kenya' is expected to be stored with isd_code 254. The captcha is a parameter so that
        /// tests can send a wrong one.
        /// </summary>
        static (string, string)[] Form(string email, string captcha) => new[]
        {
            ("txtCompany", "Rehema Haulage Ltd"), ("txtTIN", "TIN-777-888"), ("txtCPN", "Rehema Register"), ("txtDesig", "Director"),
            ("txtADD1", "P.O. Box 77"), ("txtCity", "Arusha"), ("ddlCountry", "Kenya"), ("txtWork", "754111222"),
            ("txtEmail", email), ("txtCaptcha", captcha)
        };

        /// <summary>
        /// Ten hex characters of a new Guid give each run an address that is not yet registered.
        /// </summary>
        static string NewEmail() => "r" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@haulage.example";

        [Fact]
        public async Task Transporter_registers_activates_from_the_mail_signs_in_and_updates_his_details()
        {
            // One second back, so that a mail written in the same second as the start still
            // counts.
            var before = DateTime.UtcNow.AddSeconds(-1);
            string email = NewEmail();
            var b = new Browser();
            await b.Get("Permit/Registration.aspx");
            await b.Post("btnReg", Form(email, await b.Captcha()));
            Assert.Equal("/Permit/ConfirmActivate.aspx", b.Page);
            Assert.Equal("InActive", Db.Scalar("SELECT t_status FROM transporter_reg WHERE email_id = @e", ("@e", email)));
            Assert.Equal("254", Db.Scalar("SELECT isd_code FROM transporter_reg WHERE email_id = @e", ("@e", email)));

            var early = new Browser();
            // An account that is not yet activated cannot sign in.
            await early.SignIn(email, "12345678");
            Assert.Contains("Please register before login", early.Html);

            string mail = Since(MailDir, before).Single(m => m.Contains(email) && m.Contains("Account Activation"));
            // The link sits in a single-quoted href in the mail's HTML and is HTML-decoded before
            // use.
            string link = WebUtility.HtmlDecode(Regex.Match(mail, "href = '([^']*)'").Groups[1].Value);
            Assert.StartsWith(SiteFixture.Base + "Permit/ConfirmActivate.aspx?ActivationCode=", link);
            await b.Get(link);
            Assert.Contains("Your account has been activated", b.Html);
            Assert.Equal("Active", Db.Scalar("SELECT t_status FROM transporter_reg WHERE email_id = @e", ("@e", email)));

            await b.SignIn(email, "12345678");
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            await b.Get("Permit/UpdateInfo.aspx");
            Assert.Contains("value=\"Rehema Haulage Ltd\"", b.Html);
            Assert.Contains("value=\"Company\"", b.Html);
            await b.Post("btnReg", ("txtCity", "Mwanza"), ("txtWork", "754333444"), ("txtHome", "222111000"), ("txtCaptcha", await b.Captcha()));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            // txtWork is expected in contact_per_home and txtHome in mobile_number.
            Assert.Equal("Mwanza 754333444 222111000", Db.Scalar(
                "SELECT CONCAT_WS(' ', city, contact_per_home, mobile_number) FROM transporter_reg WHERE email_id = @e", ("@e", email)));
        }

        [Fact]
        public async Task Registration_refuses_a_wrong_captcha_and_an_email_in_use()
        {
            string email = NewEmail();
            var b = new Browser();
            await b.Get("Permit/Registration.aspx");
            await b.Post("btnReg", Form(email, "wrong!"));
            Assert.Equal("/Permit/Registration.aspx", b.Page);
            Assert.Contains("The code does not match the image", b.Html);
            Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM transporter_reg WHERE email_id = @e", ("@e", email)));

            // Addresses already used by a transporter and by a ministry employee are both refused.
            foreach (string used in new[] { "transporter@haulage.example", "officer@ministry.example" })
            {
                await b.Post("btnReg", Form(used, await b.Captcha()));
                Assert.Equal("/Permit/Registration.aspx", b.Page);
                Assert.Contains("Email already exists, Please enter new one", b.Html);
            }
        }

        [Fact]
        public async Task Personal_data_refuses_a_wrong_captcha()
        {
            string email = Db.NewTransporter("Captcha Haulage");
            var b = new Browser();
            await b.SignIn(email, "Transport@2024");
            await b.Get("Permit/UpdateInfo.aspx");
            await b.Post("btnReg", ("txtCity", "Dodoma"), ("txtCaptcha", "wrong!"));
            Assert.Equal("/Permit/UpdateInfo.aspx", b.Page);
            Assert.Contains("The code does not match the image", b.Html);
            // The city stays at the value it had before; the refused post changed nothing.
            Assert.Equal("Dar es Salaam", Db.Scalar("SELECT city FROM transporter_reg WHERE email_id = @e", ("@e", email)));
        }
    }
}
