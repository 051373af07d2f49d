using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.Download;

namespace Permits.Tests
{
    // The audit trail: each change of an audited table is listed with its action (Insert, Update, Delete) between two dates
    // and exported to PDF and Excel; the sign-in logs list who signed in. Dates are typed as MM/dd/yyyy.
    [Collection("site")]
    public class AuditTests
    {
        static readonly string Today = DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

        [Fact]
        public async Task Admin_changes_a_fee_and_finds_each_change_in_the_fee_audit_of_today_and_its_pdf_and_workbook()
        {
            long f1 = new Random().Next(600000, 649999), f2 = f1 + 50000;
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            Assert.Contains("/Admin/AuditFee.aspx\">Permit Fees</a>", b.Html);   // the admin menu's Audit row

            await b.Get("Admin/SetupFee.aspx");
            await b.Post("btnSubmit", ("txtDays", f1.ToString()));
            Assert.Equal("Permit fee successfully added", b.Alert);
            await b.Get("Admin/SetupFee.aspx");
            await b.Select(f1.ToString());
            await b.Post("btnUpdate", ("txtDays", f2.ToString()));      // on no application yet: changed in place
            await b.Get("Admin/SetupFee.aspx");
            await b.Select(f2.ToString());
            await b.Post("btnDelete");
            Assert.Equal("Existing permit fee successfully deleted", b.Alert);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnSubmit", ("txtFDate", Today), ("txtTDate", Today));
            Assert.Matches("<td>Insert</td><td>" + f1 + "</td><td>&nbsp;</td><td>Admin</td>", b.Html);
            Assert.Matches("<td>Update</td><td>" + f2 + "</td>", b.Html);
            Assert.Matches("<td>Delete</td><td>" + f2 + "</td>", b.Html);

            await b.Post("btnSubmit", ("txtFDate", "01/01/2001"), ("txtTDate", "01/31/2001"));
            Assert.Equal("No data found", b.Alert);
            Assert.DoesNotContain("<td>" + f1 + "</td>", b.Html);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnPdf", ("txtFDate", Today), ("txtTDate", Today));
            Assert.Equal("%PDF", Encoding.ASCII.GetString(b.Bytes, 0, 4));
            string pdf = PdfText(b.Bytes);
            Assert.Contains("(" + f2 + ")", pdf);
            Assert.Contains("(Delete)", pdf);

            await b.Get("Admin/AuditFee.aspx");
            await b.Post("btnExcel", ("txtFDate", Today), ("txtTDate", Today));
            string sheet = XlsxText(b.Bytes);
            Assert.Contains("<t>" + f1 + "</t>", sheet);
            Assert.Contains("<t>Update</t>", sheet);
            Assert.Contains("<t>Changed by</t>", sheet);
            await b.Get("Admin/Logout.aspx");
        }

        [Fact]
        public async Task Officer_finds_his_sign_in_in_the_employee_log_from_his_audit_menu()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                Assert.Contains("href='EmpLogs.aspx'", b.Html);        // the ALC's Audit Trail right
                await b.Get("Admin/Employee/EmpLogs.aspx");
                await b.Post("btnSubmit", ("txtFDate", Today), ("txtTDate", Today));
                Assert.Contains("ALC - ", b.Html);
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
            string company = "Audit Haulage " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string email = Db.NewTransporter(company);
            var t = new Browser();
            await t.SignIn(email, "Transport@2024");
            Assert.EndsWith("Permit/Dashboard.aspx", t.Page);
            Db.Scalar("UPDATE transporter_reg SET city = 'Mwanza' WHERE email_id = @e", ("@e", email));

            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            await b.Get("Admin/AuditTransInfo.aspx");
            await b.Post("btnSubmit", ("txtFDate", Today), ("txtTDate", Today));
            Assert.Single(Regex.Matches(b.Html, "<td>Insert</td><td>" + company + "</td><td>Company</td>.*?<td>Dar es Salaam</td>"));
            Assert.Single(Regex.Matches(b.Html, "<td>Update</td><td>" + company + "</td>"));
            Assert.Contains("<td>Mwanza</td>", b.Html);
            await b.Get("Admin/Logout.aspx");
        }
    }
}
