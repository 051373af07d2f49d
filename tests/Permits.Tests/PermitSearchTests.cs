using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.Download;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // The employees' schedule pages, the archive and permit search of the admin and the employees, the
    // transporter details, and the police/weighbridge permit check. The seeded issued permit is 1001 (APP-0003, id 3).
    // The employees a test makes are deleted when it ends.
    [Collection("site")]
    public class PermitSearchTests : IDisposable
    {
        readonly List<string> employees = new List<string>();

        public void Dispose() => Db.Scalar("DELETE FROM emp_details WHERE FIND_IN_SET(email_id, @e)", ("@e", string.Join(",", employees)));

        /// <summary>An employee of its own (password Officer@2024), so a test never holds a seeded account's single session.</summary>
        string NewEmployee(string designation, string wb = null)
        {
            employees.Add(Db.NewEmployee(designation, 1, wb: wb));
            return employees[employees.Count - 1];
        }

        /// <summary>An application of a test's own transporter; gives its number and its id.</summary>
        static (string No, string Id) NewApplication(string status, int daysSinceChange = 0)
        {
            var (id, no) = Db.NewApplication(Db.NewTransporter("Sched " + Guid.NewGuid().ToString("N").Substring(0, 6)), status);
            Db.Scalar("UPDATE permit_apply SET audit_date = NOW() - INTERVAL @d DAY WHERE application_no = @a", ("@d", daysSinceChange), ("@a", id));
            return (no, id.ToString());
        }

        [Fact]
        public async Task Officer_approves_a_schedule_the_transporter_entered()
        {
            string transporter = Db.NewTransporter("Schedule Entry Haulage");
            var (id, no) = Db.NewApplication(transporter, "Approved for Payment");
            var t = new Browser();
            await t.SignIn(transporter, "Transport@2024");
            await PermitTests.EnterSchedule(t, id, Day(6), "06:00");
            Assert.Contains("Schedule successfully added", t.Html);
            string email = NewEmployee("ALC");
            var b = new Browser();
            await b.SignIn(email, "Officer@2024");
            try
            {
                Assert.Contains("href='Archive.aspx'", b.Html);
                await b.Get("Admin/Employee/Archive.aspx");
                await b.Post("btnSubmit", ("txtApp", no));
                await b.Post("gvPermit$ctl02$lnkView");
                Assert.Equal("/Admin/Employee/ViewArchPermit.aspx", b.Page);
                await b.Post("lnkAddSch");
                Assert.Equal("/Admin/Employee/VASchedules.aspx", b.Page);
                Assert.Contains("Dodoma yard", b.Html);

                await b.Post("gvDept$ctl02$rbDept", ("gvDept$ctl02$rbDept", "rbDept"));
                Assert.Contains("value=\"Morogoro\"", b.Html);
                await b.Post("btnUpdate", ("txtTTo", "17:30"));
                Assert.Equal("Schedule successfully updated", b.Alert);

                long eid = Convert.ToInt64(Db.Scalar("SELECT emp_details_id FROM emp_details WHERE email_id = @e", ("@e", email)));
                Assert.Equal(eid, Convert.ToInt64(Db.Scalar("SELECT audit_by FROM permit_schedule WHERE application_no = @a", ("@a", no))));
                Assert.Equal("17:30", Db.Scalar("SELECT travel_time_to FROM permit_schedule WHERE application_no = @a", ("@a", no)));
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Schedules_of_an_issued_permit_are_read_only_and_a_change_needs_a_chosen_schedule()
        {
            var app = NewApplication("Approved for Payment");
            var b = new Browser();
            await b.SignIn(NewEmployee("ALC"), "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/VASchedules.aspx?pID=" + Id(3));
                Assert.Contains("APP-0003", b.Html);
                Assert.DoesNotContain("btnUpdate", b.Html);

                await b.Get("Admin/Employee/VASchedules.aspx?pID=" + Id(app.Id));
                await b.Post("btnDelete");
                Assert.Equal("Please select the schedule", b.Alert);
                // the employee adds one of his own, then deletes it
                await b.Post("btnSubmit", ("txtFDate", "2031-03-11"), ("txtFrom", "Morogoro"), ("txtTo", "Iringa"), ("txtTFrom", "06:00"), ("txtTTo", "17:00"),
                    ("txtDistance", "300"), ("txtPlace", "Iringa yard"));
                Assert.Equal("Schedule successfully added", b.Alert);
                await b.Get("Admin/Employee/VASchedules.aspx?pID=" + Id(app.Id));
                await b.Post("gvDept$ctl02$rbDept", ("gvDept$ctl02$rbDept", "rbDept"));
                await b.Post("btnDelete");
                Assert.Equal("Existing schedule successfully deleted", b.Alert);
                Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_schedule WHERE application_no = @a", ("@a", app.No))));
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Employee_adds_and_changes_his_own_escort_schedule()
        {
            var app = NewApplication("Approved for Payment");
            var b = new Browser();
            await b.SignIn(NewEmployee("ALC"), "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/PermitSchedule.aspx?pID=" + Id(app.Id));
                await b.Post("btnReg", ("txtFDate", "2031-03-12"), ("txtFrom", "Iringa"), ("txtTo", "Mbeya"), ("txtTFrom", "06:00"), ("txtTTo", "15:00"),
                    ("txtDistance", "320"), ("txtPlace", "Uyole"));
                Assert.Equal("Schedule successfully added", b.Alert);
                string sno = Convert.ToString(Db.Scalar("SELECT sno FROM emp_schedule WHERE application_no = @a", ("@a", app.No)));

                await b.Get("Admin/Employee/UpdateScheduleEmp.aspx?pID=" + Id(app.Id) + "&sid=" + Id(sno));
                Assert.Contains("value=\"Uyole\"", b.Html);
                await b.Post("btnReg", ("txtPlace", "Uyole depot"));
                Assert.Equal("Uyole depot", Db.Scalar("SELECT parking_place FROM emp_schedule WHERE sno = @s", ("@s", sno)));
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Admin_finds_the_issued_permit_in_the_archive_and_opens_it()
        {
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                Assert.Contains("/Admin/Archive.aspx\">Archive</a>", b.Html);
                await b.Get("Admin/Archive.aspx");
                await b.Post("btnSubmit", ("txtApp", "APP-0003"));
                Assert.Contains("Haulage Example Ltd", b.Html);
                Assert.DoesNotContain("APP-0002", b.Html);
                await b.Post("gvPermit$ctl02$lnkView");
                Assert.Equal("/Admin/ViewArchPermit.aspx", b.Page);
                Assert.Contains("value=\"T 303 CCC\"", b.Html);

                await b.Get("Admin/PermitView.aspx?pID=" + Id(3));
                Assert.Contains("Permit Number: EAC-EP1001", b.Html);
                await b.Get("Admin/TPDetails.aspx?pID=" + Id(3));
                Assert.Contains("TIN-100-200-300", b.Html);
            }
            finally
            {
                await b.Get("Admin/Logout.aspx");
            }
        }

        [Fact]
        public async Task Archive_search_with_nothing_entered_or_an_unknown_number_is_answered_as_the_code_says()
        {
            var issued = NewApplication("Issued Permit");
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/Archive.aspx");
                await b.Post("btnSubmit");
                Assert.Equal("Please select Dates and Status (or) Application No (or) Dates (or) Status (or) Cargo (or) From (or) To", b.Alert);
                await b.Post("btnSubmit", ("txtApp", "APP-9999"));
                Assert.Equal("No data found", b.Alert);
                Assert.DoesNotContain("gvPermit", b.Html);
                await b.Post("btnSubmit", ("txtApp", ""), ("txtTDate", "2030-12-31"));
                Assert.Equal("Please select From Date and To Date ", b.Alert);
                await b.Post("btnSubmit", ("txtFDate", "2020-01-01"), ("ddlStatus", "Issued Permit"));
                Assert.Contains(issued.No, b.Html);
                Assert.DoesNotContain("APP-0001", b.Html);
            }
            finally
            {
                await b.Get("Admin/Logout.aspx");
            }
        }

        [Fact]
        public async Task Archive_exports_the_date_range_to_pdf_and_excel()
        {
            var app = NewApplication("Process");
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/Archive.aspx");
                await b.Post("btnPdf", ("txtFDate", "2020-01-01"), ("txtTDate", "2040-12-31"));
                Assert.Contains("(" + app.No + ")", PdfText(b.Bytes));
                await b.Get("Admin/Archive.aspx");
                await b.Post("btnExcel", ("txtFDate", "2020-01-01"), ("txtTDate", "2040-12-31"));
                Assert.Contains(">" + app.No + "<", XlsxText(b.Bytes));
            }
            finally
            {
                await b.Get("Admin/Logout.aspx");
            }
        }

        [Fact]
        public async Task Archive_search_by_dates_and_place_lists_only_that_place()
        {
            var there = NewApplication("Process");
            var other = NewApplication("Process");
            string place = "Kigoma " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Db.Scalar("UPDATE permit_apply SET route_from = @p WHERE permit_app_no = @n", ("@p", place), ("@n", there.No));
            var b = new Browser();
            await b.SignIn(NewEmployee("ALC"), "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/Archive.aspx");
                await b.Post("btnSubmit", ("txtFDate", "2020-01-01"), ("txtTDate", "2040-12-31"), ("txtFrom", place));
                Assert.Contains(there.No, b.Html);
                Assert.DoesNotContain(other.No, b.Html);
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Employee_finds_a_permit_and_its_transporter()
        {
            var b = new Browser();
            await b.SignIn(NewEmployee("ALC"), "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/Archive.aspx");
                await b.Post("btnSubmit", ("txtApp", "APP-0003"));
                await b.Post("gvPermit$ctl02$lnkView");
                Assert.Contains("href='TPDetails.aspx?pID=" + Id(3) + "'", b.Html);
                await b.Get("Admin/Employee/TPDetails.aspx?pID=" + Id(3));
                Assert.Contains("Neema Transporter", b.Html);
                await b.Get("Admin/Employee/T_Details.aspx");
                await b.Post("btnDTTsearch", ("txtTransportersSearch", "Lockout"));
                Assert.Contains("Lockout Haulage Ltd", b.Html);
                Assert.DoesNotContain("Haulage Example Ltd", b.Html);

                await b.Get("Admin/Employee/SearchPermit.aspx");
                await b.Post("btnSearch", ("txtSearch", "9999"));
                Assert.Equal("Permit number not exist", b.Alert);
                await b.Post("btnSearch", ("txtSearch", "1001"));
                Assert.Contains("APP-0003", PdfText(b.Bytes));           // the stored document of the permit's application
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Police_finds_the_issued_permit_by_its_number_and_verifies_it_once()
        {
            string wb = "WBT" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var b = new Browser();
            await b.SignIn(NewEmployee("Police", wb), "Officer@2024");
            Db.Scalar("INSERT INTO permit_terms (permit_app_no, conditions) VALUES ('APP-0003', '<i>Escort</i> ahead')");
            try
            {
                Assert.Equal("/Pcheck/SearchPermit.aspx", b.Page);
                await b.Post("btnSearch", ("txtSearch", "EAC-EP1001"));
                Assert.Equal("/Pcheck/Permit.aspx", b.Page);
                Assert.Contains("Permit Number: EAC-EP1001", b.Html);
                Assert.Contains("T 303 CCC, T 304 CCD", b.Html);
                Assert.Contains("&lt;i&gt;Escort&lt;/i&gt; ahead", b.Html);     // a condition is shown as its text

                await b.Post("btnSubmit", ("txtFullName", "Inspector Test"), ("txtTitle", ""));
                Assert.Equal("", b.Alert);
                await b.Post("btnSubmit", ("txtFullName", "Inspector Test"), ("txtTitle", "Inspector"));
                Assert.Equal("Successfully Verified", b.Alert);
                Assert.Equal("Inspector Test", Db.Scalar("SELECT verify_name FROM wbs_details WHERE wb_id = @w AND permit_no = 1001", ("@w", wb)));

                await b.Get("Pcheck/SearchPermit.aspx");
                await b.Post("btnSearch", ("txtSearch", "EAC-EP1001"));
                Assert.Equal("/Pcheck/SearchPermit.aspx", b.Page);
                Assert.Equal("Permit number already verified", b.Alert);
            }
            finally
            {
                Db.Scalar("DELETE FROM permit_terms WHERE permit_app_no = 'APP-0003' AND conditions = '<i>Escort</i> ahead'");
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Police_check_shows_the_surcharge_with_its_own_receipt()
        {
            // permit 1001 gets a surcharge paid under a receipt of its own; the application's payment stays RCPT-0003
            long receipt = 800_000 + new Random().Next(100_000);
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, authorized, status, surcharge_fee, receipt_no, permit_fee_date) " +
                      "VALUES (1001, 'APP-0003', NOW(), 'Haulage Example Ltd', 'Director of Roads', 'Issued', 20, @r, NOW())", ("@r", receipt));
            var b = new Browser();
            await b.SignIn(NewEmployee("Police", "WBT" + Guid.NewGuid().ToString("N").Substring(0, 8)), "Officer@2024");
            try
            {
                await b.Post("btnSearch", ("txtSearch", "EAC-EP1001"));
                Assert.Contains("has been paid Vide Receipt Number. " + receipt + " dated", b.Html);
            }
            finally
            {
                Db.Scalar("DELETE FROM permit_details WHERE application_no = 'APP-0003' AND receipt_no = @r", ("@r", receipt));
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Police_check_refuses_an_expired_permit_and_a_number_without_its_prefix()
        {
            var app = NewApplication("Issued Permit", daysSinceChange: 40);
            long permitNo = 1_500_000 + new Random().Next(1_000_000);
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, authorized, status) VALUES (@n, @a, NOW() - INTERVAL 40 DAY, 'Test', 'Director of Roads', 'Issued')",
                      ("@n", permitNo), ("@a", app.No));
            var b = new Browser();
            await b.SignIn(NewEmployee("Police", "WBT" + Guid.NewGuid().ToString("N").Substring(0, 8)), "Officer@2024");
            try
            {
                await b.Post("btnSearch", ("txtSearch", "EAC-EP" + permitNo));
                Assert.Equal("Permit Expired on " + DateTime.Today.AddDays(-10).ToString("dd/MM/yyyy"), b.Alert);
                await b.Post("btnSearch", ("txtSearch", "1001"));
                Assert.Equal("Permit number not exist", b.Alert);
                await b.Post("btnSearch", ("txtSearch", ""));
                Assert.Equal("/Pcheck/SearchPermit.aspx", b.Page);
                Assert.Equal("", b.Alert);
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }
    }
}
