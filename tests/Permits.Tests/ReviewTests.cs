using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    /// <summary>
    /// The employees' work queue and the review of an application: the desks (ALC, ALE, ADS, DSE) move an application on
    /// with their comments, return it or approve it for payment. Each test makes its own employees at the designations it
    /// needs, signs them out at the end (an employee who is signed in is refused a second session) and deletes them.
    /// </summary>
    [Collection("site")]
    public class ReviewTests : IDisposable
    {
        const string Password = "Officer@2024";

        readonly List<string> employees = new List<string>();

        /// <summary>
        /// xUnit makes a new instance for each test, so this deletes only the employees that test
        /// made. FIND_IN_SET takes the emails as one comma-separated list.
        /// </summary>
        public void Dispose() => Db.Scalar("DELETE FROM emp_details WHERE FIND_IN_SET(email_id, @e)", ("@e", string.Join(",", employees)));

        /// <summary>
        /// Eight hex characters from a new GUID.
        /// </summary>
        static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>An employee of its own at a designation of the work flow (status code = the desk), deleted when the test ends.</summary>
        string Employee(string designation, int code)
        {
            // The email is recorded before it is returned, so Dispose deletes the employee even if
            // the test fails later.
            employees.Add(Db.NewEmployee(designation, code));
            return employees[employees.Count - 1];
        }

        static async Task<Browser> SignIn(string email)
        {
            var b = new Browser();
            await b.SignIn(email, Password);
            // A successful employee sign-in lands on a page under /Admin/Employee/Dashboard.
            Assert.StartsWith("/Admin/Employee/Dashboard", b.Page);
            return b;
        }

        /// <summary>
        /// Every test signs its employees out, since a second session of a signed-in employee is
        /// refused.
        /// </summary>
        static Task SignOut(Browser b) => b.Get("Admin/Employee/Logout.aspx");

        static object Column(string sql, long id) => Db.Scalar(sql, ("@a", id));

        /// <summary>
        /// The desk code runs 1 to 4 for ALC, ALE, ADS and DSE, and 0 once the application is
        /// returned to the applicant.
        /// </summary>
        static long Desk(long id) => Convert.ToInt64(Column("SELECT status_id FROM application_status WHERE application_no = @a", id));

        /// <summary>One desk's step: the employee opens the application, writes his comment and presses the step's button.</summary>
        static async Task Step(string email, long id, string button, string comment)
        {
            var b = await SignIn(email);
            await b.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(id));
            await b.Post(button, ("txtComments", comment));
            // A refused step does not come back to the dashboard, so this also checks that the
            // step went through.
            Assert.StartsWith("/Admin/Employee/Dashboard", b.Page);
            await SignOut(b);
        }

        /// <summary>An application on a desk, set up beside the pages (filing one through ApplyPermit is the first test's).</summary>
        static (long Id, string No) OnDesk(string transporterEmail, string status, int desk, string axles = "1+2+2", params string[] vehicles)
        {
            var (id, no) = Db.NewApplication(transporterEmail, status, axles);
            // For desks 1 to 4 the status text is the desk's name; for desk 0 it is the given
            // status. A desk outside 0 to 4 throws on the array index.
            Db.Scalar("INSERT INTO application_status (application_no, status, status_id, comments_from) VALUES (@a, @s, @d, 'Applicant')",
                ("@a", id), ("@s", desk == 0 ? status : new[] { "", "ALC", "ALE", "ADS", "DSE" }[desk]), ("@d", desk));
            // The weight ticket has 26000 actual against 28000 allowed, under the limit, so the
            // surcharge row below holds zeros.
            long ticket = Convert.ToInt64(Db.Scalar("INSERT INTO weight_ticket_gvm (permit_app_no, axel_configuration, gvm_actual_weight, gvm_allowed_weight) " +
                "VALUES (@n, @x, 26000, 28000); SELECT LAST_INSERT_ID()", ("@n", no), ("@x", axles)));
            Db.Scalar("INSERT INTO weight_ticket_surcharge (weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (@t, 0, 0, 'GVM')", ("@t", ticket));
            foreach (string v in vehicles)
                Db.Scalar("INSERT INTO permit_vehicle_details (permit_app_no, vehicle_sno, registration_no) VALUES (@n, 1, @v)", ("@n", no), ("@v", v));
            return (id, no);
        }

        [Fact]
        public async Task An_application_from_the_officers_inbox_is_forwarded_returned_to_the_transporter_approved_and_its_permit_issued()
        {
            // One second back, so files the site writes in the test's first second are not cut off
            // by Since.
            var started = DateTime.Now.AddSeconds(-1);
            string alc = Employee("ALC", 1), ale = Employee("ALE", 2), ads = Employee("ADS", 3), dse = Employee("DSE", 4);
            var t = new Browser();
            // The work number is unique to this test, so the returned-application SMS can be
            // matched to this transporter.
            string transporter = Db.NewTransporter("Review Haulage"), work = "71" + new Random().Next(1000000, 9999999);
            Db.Scalar("UPDATE transporter_reg SET contact_per_home = @w WHERE email_id = @e", ("@w", work), ("@e", transporter));
            await t.SignIn(transporter, "Transport@2024");
            await PermitTests.FillApplication(t, Day(3));
            await PermitTests.Submit(t, 9000, 17000, null, "Dar es Salaam");
            Assert.Contains("Your permit application successfully submitted", t.Html);
            // The transporter is new and has filed only this application, so the query returns one
            // row.
            long id = Convert.ToInt64(Db.Scalar("SELECT p.application_no FROM permit_apply p JOIN transporter_reg r ON r.transporter_id = p.transporter_id " +
                "WHERE r.email_id = @e", ("@e", transporter)));
            string no = (string)Column("SELECT permit_app_no FROM permit_apply WHERE application_no = @a", id);

            // the officer finds it in his inbox; an empty comment is refused, a comment forwards it to the engineer
            var officer = await SignIn(alc);
            await officer.Get("Admin/Employee/Inbox.aspx");
            await officer.Post(officer.Row(new[] { no }, "lnkView"));
            Assert.Equal("/Admin/Employee/ViewComments.aspx", officer.Page);
            await officer.Post("btnFALE", ("txtComments", ""));
            Assert.Contains("Please enter comments", officer.Html);
            // The refused empty comment leaves the application at desk 1.
            Assert.Equal(1L, Desk(id));
            await officer.Post("btnFALE", ("txtComments", "Complete, to the engineer"));
            Assert.Equal(2L, Desk(id));
            Assert.Equal("Forward to ALE", Column("SELECT status FROM permit_apply WHERE application_no = @a", id));
            await SignOut(officer);
            await Step(ale, id, "btnFADS", "Route and axles checked");
            await Step(ads, id, "btnFDSE", "Agreed");
            Assert.Equal(4L, Desk(id));

            // the director returns it to the transporter, who is told by SMS and mail and corrects it
            await Step(dse, id, "btnDSERT", "Please correct the weights");
            Assert.Equal("Return to Applicant", Column("SELECT status FROM permit_apply WHERE application_no = @a", id));
            // A return to the applicant sets the desk to 0.
            Assert.Equal(0L, Desk(id));
            Assert.Contains(Since(SmsDir, started), s => s.Contains(work) && s.Contains("Application No : " + no + " was returned"));
            Assert.Contains(Since(SiteFixture.MailDir, started), m => m.Contains("To: " + transporter) && m.Contains("Application No : " + no));
            await t.Get("Permit/UpdatePermit.aspx?pID=" + Id(id));
            // Resubmitting needs an attached weight ticket and the captcha of the current page.
            await t.PostFiles("btnSubmit", new[] { ("fuTan", "ticket.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 ticket")) },
                ("txtWeight0", "8000"), ("txtComments", "Weights corrected"), ("txtCaptcha", await t.Captcha()));
            Assert.Contains("Your permit application successfully updated", t.Html);
            // The corrected application starts again at the ALC desk.
            Assert.Equal(1L, Desk(id));

            // back through the desks, and the director approves it for payment: an invoice, a bill for the gateway, whose
            // callback brings the control number to the invoice
            await Step(alc, id, "btnFALE", "Corrected");
            await Step(ale, id, "btnFADS", "Fine");
            await Step(ads, id, "btnFDSE", "Fine");
            await Step(dse, id, "btnApprove", "Approved");
            Assert.Equal("Approved for Payment", Column("SELECT status FROM application_status WHERE application_no = @a", id));
            // The expected fee is the newest fee row that is not marked as history.
            decimal fee = Convert.ToDecimal(Db.Scalar("SELECT fee FROM permit_fee WHERE history IS NULL OR history != 'yes' ORDER BY permit_fee_sno DESC LIMIT 1"));
            Assert.Equal(fee, Convert.ToDecimal(Db.Scalar("SELECT total_fee FROM permit_invoice WHERE permit_app_no = @n", ("@n", no))));
            // Exactly one gateway answer since the start may name this bill.
            string answer = Since(Path.Combine(Uploads, "XML_STA"), started).Single(x => x.Contains("<BillId>" + no + "</BillId>"));
            Assert.Contains("<TrxStsCode>7101</TrxStsCode>", answer);
            // The status is read through Db.Wait because it is set when the gateway's callback
            // arrives, and may not be there yet.
            Assert.Equal("Approved for Payment", Db.Wait("SELECT status FROM permit_apply WHERE application_no = @a AND status = 'Approved for Payment'", ("@a", id)));
            Assert.Contains("<PayCntrNum>" + Db.Scalar("SELECT control_no FROM permit_invoice WHERE permit_app_no = @n", ("@n", no)) + "</PayCntrNum>", answer);

            // the officer's outbox holds the application, with every desk's comment
            officer = await SignIn(alc);
            await officer.Get("Admin/Employee/Outbox.aspx");
            await officer.Post(officer.Row(new[] { no }, "lnkView"));
            Assert.Equal("/Admin/Employee/ViewPreviousComments.aspx", officer.Page);
            // The comments of both rounds are listed, including the return and the transporter's
            // correction.
            foreach (string comment in new[] { "Complete, to the engineer", "Please correct the weights", "Weights corrected", "Approved" })
                Assert.Contains(comment, officer.Html);
            await SignOut(officer);

            // paid by card (the test's own call marks the invoice paid at the card gateway), the permit is issued
            await PaymentTests.MarkPaid(Db.Scalar("SELECT sno FROM permit_invoice WHERE permit_app_no = @n", ("@n", no)));
            await t.Get("Permit/PermitFee1.aspx?pID=" + Id(id));
            await t.Post("btnPay");
            Assert.Contains("Transaction Successful", t.Html);
            var director = await SignIn(dse);
            await director.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(id));
            await director.Post("btnVPermit");
            Assert.Equal("/Admin/Employee/Permit.aspx", director.Page);
            Assert.Contains("Permit Number: EAC-EP" + Column("SELECT permit_no FROM permit_details d JOIN permit_apply p ON p.permit_app_no = d.application_no WHERE p.application_no = @a", id), director.Html);
            await SignOut(director);
        }

        [Fact]
        public async Task The_director_returns_an_application_to_the_ADS_desk_and_the_ADS_officer_gets_an_SMS()
        {
            var started = DateTime.Now.AddSeconds(-1);
            var (id, no) = OnDesk(Db.NewTransporter("Return Haulage"), "Process", 4, "1+2", "T 131 RTN", "T 132 RTN");
            string mobile = "2557" + new Random().Next(10000000, 99999999);
            // This ADS employee is made with a known mobile so the SMS can be matched to him. He
            // is added to the list so Dispose removes him.
            employees.Add(Db.NewEmployee("ADS", 3, null, mobile));
            await Step(Employee("DSE", 4), id, "btnRADS", "Please check the route again");
            Assert.Equal(3L, Desk(id));
            Assert.Contains(Since(SmsDir, started), s => s.Contains(mobile) && s.Contains("Application No : " + no + " was returned to your desk."));
        }

        [Fact]
        public async Task An_employee_sees_his_own_desk_and_cannot_move_an_application_on_another()
        {
            string transporter = Db.NewTransporter("Desk Haulage");
            var (id, no) = OnDesk(transporter, "Process", 1, "1+2+2", "T 121 DSK", "T 122 DSK");
            string alc = Employee("ALC", 1), ale = Employee("ALE", 2);

            var officer = await SignIn(alc);
            await officer.Get("Admin/Employee/Inbox.aspx");
            Assert.Contains(no, officer.Html);
            await officer.Get("Admin/Employee/Dashboard_Old.aspx");
            // The link is taken from the inbox count on the old dashboard, with its status query
            // as the page writes it.
            await officer.Get("Admin/Employee/" + Regex.Match(officer.Html, "AppStatus.aspx\\?status=[^']*").Value);   // the inbox count's link
            Assert.Contains(no, officer.Html);
            await SignOut(officer);

            var engineer = await SignIn(ale);
            await engineer.Get("Admin/Employee/Inbox.aspx");
            Assert.DoesNotContain(no, engineer.Html);
            // he may open it, but the step of the ALC desk is refused him and the application stays where it is
            await engineer.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(id));
            await engineer.Post("btnFALE", ("txtComments", "Not mine"));
            // The refusal arrives as an alert, and neither the desk nor the comments change.
            Assert.Contains("verified this application", engineer.Alert);
            Assert.Equal(1L, Desk(id));
            Assert.Equal(0L, Convert.ToInt64(Column("SELECT COUNT(*) FROM permit_comments WHERE application_no = @a", id)));
            await SignOut(engineer);
        }

        [Fact]
        public async Task The_director_sees_every_desk_and_his_transactions_by_period()
        {
            string transporter = Db.NewTransporter("Overview Haulage");
            var (id, no) = OnDesk(transporter, "Process", 3);
            var (old, _) = OnDesk(transporter, "Deleted", 0);
            // Twenty days back falls inside the month period but outside the week.
            Db.Scalar("UPDATE permit_apply SET audit_date = NOW() - INTERVAL 20 DAY WHERE application_no = @a", ("@a", old));
            var b = await SignIn(Employee("DSE", 4));

            Assert.Equal("/Admin/Employee/Dashboard_DSE.aspx", b.Page);
            // This reads the sixth quoted count of the chart's array c.
            long Deleted() => long.Parse(Regex.Match(b.Html, "c = \\[(?:\"\\d+\", ){5}\"(\\d+)\"").Groups[1].Value);
            await b.Post("btnWeek");
            long week = Deleted();
            await b.Post("btnMonth");
            Assert.Matches("value=\"Month\"[^>]*active\"", b.Html);
            // The count must be strictly greater, so the application deleted 20 days ago has to be
            // the difference.
            Assert.True(Deleted() > week, "the month counts the application deleted 20 days ago, the week does not");

            // Employees Inbox: the pending applications of each desk, a desk's list, one application of it
            await b.Get("Admin/Employee/ViewEmpApp.aspx");
            await b.Post(b.Row(new[] { "ADS" }, "lnkView"));
            Assert.Equal("/Admin/Employee/EmpInbox.aspx", b.Page);
            await b.Post(b.Row(new[] { no }, "lnkView"));
            Assert.Equal("/Admin/Employee/ViewEmpInbox.aspx", b.Page);
            // The heading pairs the viewer's desk with the desk whose inbox is shown.
            Assert.Contains("DSE - ADS", b.Html);
            Assert.Contains(no, b.Html);
            await SignOut(b);
        }

        [Fact]
        public async Task The_vehicle_registry_confirms_the_vehicles_of_the_transporter_with_the_axles_of_the_application()
        {
            string transporter = Db.NewTransporter("Registry Haulage");
            Db.Scalar("UPDATE transporter_reg SET trans_comp_reg_no = 'TIN-100-200-300' WHERE email_id = @e", ("@e", transporter));   // the owner in vehicles.xml
            // T 101 AAA is expected to be registered to this TIN with axles 1+2+2; T 999 ZZZ is
            // not registered to it.
            var (first, firstNo) = OnDesk(transporter, "Process", 1, "1+2+2", "T 101 AAA", "T 999 ZZZ");
            // Here T 404 EEE is registered under another TIN, and T 101 AAA is filed with 1+2
            // axles, which do not match.
            var (second, secondNo) = OnDesk(transporter, "Process", 1, "1+2", "T 404 EEE", "T 101 AAA");
            var b = await SignIn(Employee("ALC", 1));

            string Reason(string appNo, string regNo) => (string)Db.Scalar("SELECT reason FROM tra_reg_status WHERE app_no = @a AND reg_no = @r", ("@a", appNo), ("@r", regNo));
            await b.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(first));
            await b.Post("lnkTRA");
            Assert.Equal("Successful", Reason(firstNo, "T 101 AAA"));
            Assert.Equal("Vehicle number not registered under this Transporter", Reason(firstNo, "T 999 ZZZ"));
            Assert.Contains("Vehicle number not registered under this Transporter", b.Html);
            // While any vehicle fails the check, nothing is written to tri_info for the
            // application.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM tri_info WHERE app_no = @a", ("@a", firstNo))));

            await b.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(second));
            await b.Post("lnkTRA");
            Assert.Equal("TIN number not matched, please re-enter registration number", Reason(secondNo, "T 404 EEE"));
            Assert.Equal("Number of Axles not matched, please re-enter", Reason(secondNo, "T 101 AAA"));
            await SignOut(b);
        }

        [Fact]
        public async Task The_director_adds_terms_to_an_application_and_changes_them()
        {
            var (id, no) = OnDesk(Db.NewTransporter("Terms Haulage"), "Process", 4);
            var b = await SignIn(Employee("DSE", 4));
            long Terms() => Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_terms WHERE permit_app_no = @n", ("@n", no)));

            await b.Get("Admin/Employee/ViewComments.aspx?pID=" + Id(id));
            Assert.Contains("AddTerms.aspx?pID=" + Id(id), b.Html);
            await b.Get("Admin/Employee/AddTerms.aspx?pID=" + Id(id));
            // An empty number of terms is refused before any term is saved.
            await b.Post("btnSubmit", ("txtAC", ""));
            Assert.Contains("Please enter the number of terms and conditions", b.Html);
            // Posting the count builds that many term fields, txtAN1 to txtANn.
            await b.Post("txtAC", ("txtAC", "2"));
            await b.Post("btnSubmit", ("txtAN1", "Travel by day only"), ("txtAN2", "An escort ahead of the load"));
            Assert.Equal("Successfully added", b.Alert);
            Assert.Equal(2L, Terms());

            // once it has terms, the same link opens them for a change
            await b.Get("Admin/Employee/AddTerms.aspx?pID=" + Id(id));
            // Once terms exist, AddTerms redirects to UpdateTerms.
            Assert.Equal("/Admin/Employee/UpdateTerms.aspx", b.Page);
            Assert.Contains("An escort ahead of the load", b.Html);
            await b.Post("txtAC", ("txtAC", "1"));
            await b.Post("btnSubmit", ("txtAN1", "Travel by night only"));
            // Saving one term replaces the two, so the count falls from 2 to 1.
            Assert.Equal(1L, Terms());
            Assert.Equal("Travel by night only", Db.Scalar("SELECT conditions FROM permit_terms WHERE permit_app_no = @n", ("@n", no)));
            await SignOut(b);
        }

        [Fact]
        public async Task A_route_survey_is_recorded_with_its_report()
        {
            var b = await SignIn(Employee("ALE", 2));
            string details = "Survey " + Unique();
            await b.Get("Admin/Employee/RouteSurvey.aspx");
            // No file is attached, so the survey is refused.
            await b.PostFiles("btnReg", new (string, string, byte[])[0], ("txtRDetails", details), ("txtRDate", "2026-06-01"));
            Assert.Contains("Please attach the route survey report", b.Html);

            await b.PostFiles("btnReg", new[] { ("fuRSR", "survey.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 survey")) }, ("txtRDetails", details), ("txtRDate", "2026-06-01"));
            Assert.Equal("Route servey successfully added", b.Alert);
            string report = (string)Db.Scalar("SELECT route_survey_link_report FROM route_survey WHERE route_details = @d", ("@d", details));
            // The survey stays valid for six months from its date: 2026-06-01 gives 2026-12-01.
            Assert.Equal(new DateTime(2026, 12, 1), Convert.ToDateTime(Db.Scalar("SELECT valid_date FROM route_survey WHERE route_details = @d", ("@d", details))));
            // The report is saved under Uploads/Route with the name stored in the row. It is
            // deleted so runs leave no files behind.
            string file = Path.Combine(SiteFixture.Root, "PresentationLayer", "src", "Uploads", "Route", report);
            Assert.True(File.Exists(file));
            File.Delete(file);
            await SignOut(b);
        }

        [Fact]
        public async Task The_permits_issued_are_listed_and_shown()
        {
            var a = InvoiceTests.Approved("Issued Haulage", "991300" + new Random().Next(100000, 999999));
            InvoiceTests.Issued(a, new Random().Next(100000, 999999).ToString());
            string permit = Db.Scalar("SELECT permit_no FROM permit_details WHERE application_no = @n", ("@n", a.No)).ToString();
            var b = await SignIn(Employee("ALC", 1));
            await b.Get("Admin/Employee/Dashboard1.aspx");      // where the schedule pages lead back to
            await b.Post(b.Row(new[] { a.No, permit }, "lnkView"));
            Assert.Equal("/Admin/Employee/ViewPermit.aspx", b.Page);
            Assert.Contains(">" + permit + "</span>", b.Html);
            // The registration number may be rendered in an input's value or as text.
            Assert.Matches("value=\"T 713 XYZ\"|>T 713 XYZ<", b.Html);

            await b.Get("Admin/Employee/Permit.aspx?pID=" + Id(a.Id));   // the "View Permit" button of an application
            Assert.Contains("Permit Number: EAC-EP" + permit, b.Html);
            Assert.Contains("T 713 XYZ", b.Html);
            await SignOut(b);
        }
    }
}
