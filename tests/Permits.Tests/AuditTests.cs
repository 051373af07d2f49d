using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.Download;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // The audit trail: each change of an audited table is listed with its action (Insert, Update, Delete) between two dates
    // and exported to PDF and Excel; the sign-in logs list who signed in. Dates are typed as MM/dd/yyyy.
    [Collection("site")]
    public class AuditTests
    {
        [Fact]
        public async Task Admin_changes_a_fee_and_finds_each_change_in_the_fee_audit_of_today_and_its_pdf_and_workbook()
        {
            // Next excludes its upper bound, so the fee is 600000 to 649998. It is a value that
            // lets this run find its own audit rows.
            long fee = new Random().Next(600000, 649999);
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            Assert.Contains("/Admin/AuditFee.aspx\">Permit Fees</a>", b.Html);   // the admin menu's Audit row

            await b.Get("Admin/SetupFee.aspx");
            // The fee is typed into txtDays.
            await b.Post("btnSubmit", ("txtDays", fee.ToString()));
            Db.Scalar("DELETE FROM permit_fee WHERE fee = @f", ("@f", fee));   // taken away at once: the fee in force prices every application
            // The alert is checked only after the delete, so a failing check cannot leave this fee
            // in force.
            Assert.Equal("Permit fee successfully added", b.Alert);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnSubmit", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            // The Insert row has an empty cell (&nbsp;) and the changer Admin.
            Assert.Matches("<td>Insert</td><td>" + fee + "</td><td>&nbsp;</td><td>Admin</td>", b.Html);
            Assert.Matches("<td>Delete</td><td>" + fee + "</td>", b.Html);

            // A range with no rows gives the alert and no table.
            await b.Post("btnSubmit", ("txtFDate", "01/01/2001"), ("txtTDate", "01/31/2001"));
            Assert.Equal("No data found", b.Alert);
            Assert.DoesNotContain("<td>" + fee + "</td>", b.Html);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnPdf", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            // A PDF file starts with "%PDF".
            Assert.Equal("%PDF", Encoding.ASCII.GetString(b.Bytes, 0, 4));
            string pdf = PdfText(b.Bytes);
            // PDF writes text as strings in parentheses.
            Assert.Contains("(" + fee + ")", pdf);
            Assert.Contains("(Delete)", pdf);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnExcel", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            string sheet = XlsxText(b.Bytes);
            Assert.Contains("<t>" + fee + "</t>", sheet);
            Assert.Contains("<t>Insert</t>", sheet);
            Assert.Contains("<t>Changed by</t>", sheet);
            await b.Get("Admin/Logout.aspx");
        }

        [Fact]
        public async Task Officer_finds_his_sign_in_in_the_employee_log_from_his_audit_menu()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            // The finally signs out even when a check fails.
            try
            {
                Assert.Contains("href='EmpLogs.aspx'", b.Html);        // the ALC's Audit Trail right
                await b.Get("Admin/Employee/EmpLogs.aspx");
                await b.Post("btnSubmit", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
                Assert.Contains("ALC - ", b.Html);
                // The log shows dates as dd/MM/yyyy, though the filter takes MM/dd/yyyy.
                Assert.Matches("<td>Asha Officer</td><td>officer@ministry.example</td><td>[^<]+</td><td>" + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), b.Html);
                Assert.DoesNotContain("<td>admin@ministry.example</td>", b.Html);   // the administrator has his own log
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task A_transporters_sign_in_is_no_change_of_his_details_but_a_new_city_is()
        {
            // A new company each run, so the rows found below belong to it alone.
            string company = "Audit Haulage " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string email = Db.NewTransporter(company);
            var t = new Browser();
            await t.SignIn(email, "Transport@2024");
            Assert.EndsWith("Permit/Dashboard.aspx", t.Page);
            // The city is changed in the database, not through a page, and it is the only change
            // made after the sign-in.
            Db.Scalar("UPDATE transporter_reg SET city = 'Mwanza' WHERE email_id = @e", ("@e", email));

            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            await b.Get("Admin/AuditTransInfo.aspx");
            await b.Post("btnSubmit", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            // Exactly one Update row means the sign-in added none. The Insert keeps the first
            // city, Dar es Salaam.
            Assert.Single(Regex.Matches(b.Html, "<td>Insert</td><td>" + company + "</td><td>Company</td>.*?<td>Dar es Salaam</td>"));
            Assert.Single(Regex.Matches(b.Html, "<td>Update</td><td>" + company + "</td>"));
            Assert.Contains("<td>Mwanza</td>", b.Html);
            await b.Get("Admin/Logout.aspx");
        }
    }
}
