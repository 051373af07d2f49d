using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;
using static Permits.Tests.Download;

namespace Permits.Tests
{
    // The reports read the seed: the transporter "Haulage Example Ltd" (id 1) with APP-0001 (width 4.2), APP-0002 (3.4) and
    // APP-0003 (3.9, permit 1001, invoice 140 + 20, paid 160 on receipt RCPT-0003), dated at the site's first start: the
    // reports run from 2020 to today. Dates are typed as the site's culture reads them (MM/dd/yyyy), months as MM/yyyy.
    [Collection("site")]
    public class ReportTests
    {
        /// <summary>
        /// The range starts before every seeded date, and the site reads dates in its culture as
        /// MM/dd/yyyy.
        /// </summary>
        const string From = "01/01/2020";
        /// <summary>
        /// The range ends today because the seed is dated at the site's first start.
        /// </summary>
        static readonly string To = Day(0);

        [Fact]
        public async Task Payment_report_lists_the_seeded_payment_with_its_total_and_exports_it()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            await b.Get("Admin/Dashboard.aspx");
            Assert.Contains("Admin/Pay_Reports1.aspx", b.Html);       // the admin menu's Payment Report

            await b.Get("Admin/Pay_Reports1.aspx");
            // The transporter value "1" is the id of the seeded transporter, so only its payments
            // are listed.
            await b.Post("btnRunReport", ("rpttxtDateFrom", From), ("rpttxtDateTo", To), ("DropDownTranspoter", "1"));
            Assert.Contains("<td>APP-0003</td>", b.Html);
            Assert.Contains("<td>RCPT-0003</td>", b.Html);
            // The footer row leaves four cells blank, then sums 140 and 20 into 160 invoiced, and
            // 160 paid. The pattern fixes that column order.
            Assert.Matches(">TOTAL</td>(<td>&nbsp;</td>){4}<td[^>]*>140\\.00</td><td[^>]*>20\\.00</td><td[^>]*>160\\.00</td><td[^>]*>160\\.00</td>", b.Html);

            // The form is loaded again before each export so every button posts from a fresh page.
            await b.Get("Admin/Pay_Reports1.aspx");
            await b.Post("btnDownloadPdf", ("rpttxtDateFrom", From), ("rpttxtDateTo", To), ("DropDownTranspoter", "1"));
            // The download is checked by its "%PDF" signature before its text is read.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(b.Bytes, 0, 4));
            string pdf = PdfText(b.Bytes);
            // Text strings in a PDF are written in parentheses, so the value is looked for with
            // them.
            Assert.Contains("(APP-0003)", pdf);
            Assert.Contains("(RCPT-0003)", pdf);
            Assert.Contains("160.00/=", pdf);                        // the total of the amounts paid

            await b.Get("Admin/Pay_Reports1.aspx");
            await b.Post("btnDExcel", ("rpttxtDateFrom", From), ("rpttxtDateTo", To), ("DropDownTranspoter", "1"));
            // The previous answer was a PDF and not the form. The page is fetched again above
            // before this button is pressed.
            string sheet = XlsxText(b.Bytes);
            Assert.Contains("<t>APP-0003</t>", sheet);
            Assert.Contains("<t>Amount Paid</t>", sheet);
            // Text cells appear as <t> and numbers as <v>, so the paid amount is stored as the
            // number 160 without decimals.
            Assert.Contains("<v>160</v>", sheet);
            await b.Get("Admin/Logout.aspx");
        }

        [Fact]
        public async Task A_report_asked_without_a_date_answers_with_the_validator_and_no_rows()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            await b.Get("Admin/Pay_Reports1.aspx");
            // Only the from date is empty; the to date is filled, so the refusal comes from the
            // missing from date alone.
            await b.Post("btnRunReport", ("rpttxtDateFrom", ""), ("rpttxtDateTo", To));
            Assert.Contains("Select the date", b.Html);
            Assert.DoesNotContain("APP-0003", b.Html);
            await b.Get("Admin/Logout.aspx");
        }

        [Fact]
        public async Task Office_employee_opens_the_daily_transactions_from_the_menu_and_filters_by_width()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                // The link is relative because the employee dashboard sits under Admin/Employee.
                Assert.Contains("href='OptReports1.aspx'", b.Html);   // the ALC's Reports right shows the accordion
                await b.Get("Admin/Employee/OptReports1.aspx");
                await b.Post("btndtRunReport", ("rpttxtdtDateFrom", From), ("rpttxtdtDateTo", To), ("DropDownDailyTransaction", "1"));
                Assert.Contains("ALC - ", b.Html);
                Assert.Contains("<td>APP-0001</td>", b.Html);
                Assert.Contains("<td>APP-0002</td>", b.Html);

                // This post changes only the width category; the dates and transaction type stay
                // as the page kept them. The 4.2 and 3.9 widths fall in 3.51-5.00, the 3.4 width
                // does not.
                await b.Post("btndtRunReport", ("DropDailyTransactCategory", "3.51-5.00"));
                Assert.Contains("<td>APP-0001</td>", b.Html);
                Assert.Contains("<td>APP-0003</td>", b.Html);
                Assert.DoesNotContain("<td>APP-0002</td>", b.Html);  // 3.4 m wide: below the category
            }
            finally
            {
                // Sign-out is in finally because a signed-in employee is refused a second session,
                // which would break later tests.
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Reports_portal_opens_its_payment_report_from_the_session_of_its_sign_in()
        {
            var b = new Browser();
            await b.Get("RALRERIA/Pay_Reports.aspx");
            // Without a portal session the report redirects to the portal's sign-in page.
            Assert.Equal("/ZALVATIA_Reports.aspx", b.Page);         // no portal session

            await b.Get("ZALVATIA_Reports.aspx?userid=" + Uri.EscapeDataString(Id("reports@portal.example")) + "&password=" + Uri.EscapeDataString(Id("<reports-password>")));
            Assert.Equal("/RALRERIA/OptReports.aspx", b.Page);
            await b.Get("RALRERIA/Pay_Reports.aspx");
            // The option's value joins the name, any padding spaces and the id with "|". It is
            // read from the page as it stands instead of being typed.
            string transporter = Regex.Match(b.Html, "<option[^>]*value=\"(Haulage Example Ltd *\\|1)\"").Groups[1].Value;
            await b.Post("btnRunReport", ("rpttxtDateFrom", From), ("rpttxtDateTo", To), ("DropDownTranspoter", transporter));
            Assert.Contains("<td>RCPT-0003</td>", b.Html);
            Assert.Contains("160.00/=", b.Html);                    // the footer sums the amounts as whole numbers
            await b.Get("RALRERIA/Logout.aspx");
        }

        [Fact]
        public async Task Reports_portal_exports_an_empty_invoice_report_as_an_empty_workbook()
        {
            var b = new Browser();
            await b.Get("ZALVATIA_Reports.aspx?userid=" + Uri.EscapeDataString(Id("reports@portal.example")) + "&password=" + Uri.EscapeDataString(Id("<reports-password>")));
            await b.Get("RALRERIA/Pay_Reports.aspx");
            // The invoice report is a second view of the same page, opened by its link.
            await b.Post("lnkInvoice");
            string transporter = Regex.Match(b.Html, "<option[^>]*value=\"(Haulage Example Ltd *\\|1)\"").Groups[1].Value;
            // This month range is taken to hold no invoice of the transporter, so the export has
            // no rows.
            await b.Post("btnIExcel", ("invoicetxtDateFrom", "01/01/2020"), ("invoicetxtDateTo", "01/31/2020"), ("DropDownTranspoterInvoice", transporter));
            // "PK" is the zip signature that every xlsx file starts with.
            Assert.Equal("PK", Encoding.ASCII.GetString(b.Bytes, 0, 2));   // a workbook, with no rows
            await b.Get("RALRERIA/Logout.aspx");
        }

        [Fact]
        public async Task Permits_issued_report_keeps_the_same_month_of_two_years_apart()
        {
            // Both rows share one application number, so the finally block removes them together.
            // Their permit numbers stay clear of the seed's 1001.
            const string add = "INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, authorized, status) VALUES (@n, 'APP-YEARS', @d, 'Test', 'Director of Roads', 'Issued')";
            Db.Scalar(add, ("@n", 1_900_001), ("@d", new DateTime(2020, 3, 10)));
            Db.Scalar(add, ("@n", 1_900_002), ("@d", new DateTime(2021, 3, 10)));
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/OptReportsP.aspx");
                // Both ends are March. A report grouped by month alone would merge the two rows
                // into one count of 2.
                await b.Post("btnAnnualReport", ("rpttxtMFroma", "03/2020"), ("rpttxtMToa", "03/2021"), ("DropAnnualTrans", "All"));
                Assert.Contains("<td>2020</td><td>March</td><td>1</td>", b.Html);
                Assert.Contains("<td>2021</td><td>March</td><td>1</td>", b.Html);
            }
            finally
            {
                // The rows are removed even on failure so they do not enter the other reports'
                // counts.
                Db.Scalar("DELETE FROM permit_details WHERE application_no = 'APP-YEARS'");
                await b.Get("Admin/Logout.aspx");
            }
        }

        [Fact]
        public async Task Weighbridge_report_lists_a_verification_for_all_weighbridges_and_for_its_own()
        {
            // The random note marks this row, so it is the only row found in the page and deleted
            // afterwards.
            string note = "checked " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Db.Scalar("INSERT INTO wbs_details (wb_id, permit_app_no, permit_no, verify_name, comminets, posted_by, posted_date) VALUES ('WB01', 'APP-0003', 1001, 'Verified', @c, 3, NOW())", ("@c", note));
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/WB_Report.aspx");
                await b.Post("btnSubmit", ("txtFDate", From), ("txtTDate", To));
                // Permit 1001 is shown with the EAC-EP prefix.
                Assert.Matches("EAC-EP1001</td><td>Haulage Example Ltd</td><td>Verified</td><td>" + note, b.Html);

                // Each dropdown posts back to fill the next one, so region, station and
                // weighbridge must be chosen in this order.
                await b.Post("ddlRegion", ("ddlRegion", "1"));
                await b.Post("ddlWBS", ("ddlWBS", "1"));
                // The dates posted before are kept by the page, and only the weighbridge narrows
                // the list.
                await b.Post("btnSubmit", ("ddlWB", "WB01"));
                Assert.Contains(note, b.Html);
            }
            finally
            {
                Db.Scalar("DELETE FROM wbs_details WHERE comminets = @c", ("@c", note));
                await b.Get("Admin/Logout.aspx");
            }
        }

        [Fact]
        public async Task Abnormal_load_web_service_returns_the_seeded_permit_as_json()
        {
            var b = new Browser();
            // The web service is called without signing in.
            await b.Get("getOptAbnormal.asmx/GetAbnormal?dt1=" + From + "&dt2=" + To + "&sno=1");
            using var json = JsonDocument.Parse(b.Html);
            // Single fails unless the date range holds exactly this one permit.
            var permit = json.RootElement.EnumerateArray().Single();
            Assert.Equal(1001, permit.GetProperty("Permit_No").GetInt64());
            Assert.Equal("T 303 CCC/T 304 CCD", permit.GetProperty("Registration_No").GetString());
        }

        [Fact]
        public async Task Employee_added_through_the_three_tier_pages_is_listed_then_deleted()
        {
            // A random six-digit number keeps this employee apart from rows left by earlier runs.
            string eno = new Random().Next(100000, 999999).ToString();
            var b = new Browser();
            await b.Get("AddeEmployee.aspx");
            await b.Post("Button1", ("TextBox1", eno), ("TextBox2", "Amina " + eno), ("TextBox3", "1500"));
            Assert.Contains("Employee Added", b.Html);
            // Adding the same number again fails.
            await b.Post("Button1", ("TextBox1", eno), ("TextBox2", "Again"), ("TextBox3", "1"));
            Assert.Contains("Failed to add Employee", b.Html);       // the number is taken
            await b.Post("Button1", ("TextBox1", ""), ("TextBox2", "Nobody"), ("TextBox3", "1"));
            Assert.Contains("Failed to add Employee", b.Html);       // no number

            await b.Get("DisplayEmployee.aspx");
            Assert.Contains("<td>" + eno + "</td><td>Amina " + eno + "</td><td>1500</td>", b.Html);

            await b.Get("DeleteEmployee.aspx");
            await b.Post("Button2", ("TextBox4", eno));
            Assert.Contains("Employee Deleted", b.Html);
            // Once the employee is deleted, a second delete of the number fails.
            await b.Post("Button2", ("TextBox4", eno));
            Assert.Contains("Failed to Delete Employee", b.Html);
            await b.Post("Button2", ("TextBox4", "x" + eno));
            Assert.Contains("Failed to Delete Employee", b.Html);      // not a number
            await b.Get("DisplayEmployee.aspx");
            Assert.DoesNotContain("Amina " + eno, b.Html);
        }
    }
}
