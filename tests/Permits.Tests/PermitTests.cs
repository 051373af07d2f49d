using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // A transporter applies for an abnormal-load permit, views and edits it, and keeps the travel schedules of an
    // approved permit. Each test uses a transporter of its own (Db.NewTransporter).
    [Collection("site")]
    public class PermitTests
    {
        static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.4 test document");

        string email;   // the test's own transporter

        async Task<Browser> Transporter(string company)
        {
            var b = new Browser();
            email = Db.NewTransporter(company);
            await b.SignIn(email, "Transport@2024");
            return b;
        }

        (long Id, string No) Latest()
        {
            long id = Convert.ToInt64(Db.Scalar("SELECT p.application_no FROM permit_apply p JOIN transporter_reg t ON t.transporter_id = p.transporter_id " +
                "WHERE t.email_id = @e ORDER BY p.application_no DESC LIMIT 1", ("@e", email)));
            return (id, (string)Db.Scalar("SELECT permit_app_no FROM permit_apply WHERE application_no = @a", ("@a", id)));
        }

        /// <summary>
        /// Fills ApplyPermit as a transporter does, one choice at a time (each list posts back): a Low Bed Trailer with
        /// two axle groups ("1+2"), a stable indivisible transformer, then the rest and the horse and trailer cards.
        /// </summary>
        internal static async Task FillApplication(Browser b, string journey)
        {
            await b.Get("Permit/ApplyPermit.aspx");
            await b.Post("ddlCargo", ("ddlCargo", "1"));
            await b.Post("ddlAC", ("ddlAC", "1+2"));
            await b.Post("ddlDCargo", ("ddlDCargo", "1100"));
            await b.Post("ddlLoad", ("ddlLoad", "1101"));
            await b.Post("ddlCName", ("ddlCName", "1"));
            await b.Post("txtJDate", ("txtJDate", journey));
        }

        internal static async Task Submit(Browser b, long weight1, long weight2, string captcha, string from, params (string, string, byte[])[] attachments)
        {
            var files = new[] { ("fuHorse1", "horse.pdf", Pdf), ("fuHorse2", "trailer.pdf", Pdf) }.Concat(attachments).ToArray();
            await b.PostFiles("btnSubmit", files,
                ("txtCDetails", "40 t transformer"), ("txtTP", "754111222"),
                ("txtLength2", "15"), ("txtLength1", "5"), ("txtLength", "20"), ("txtHeight2", "1.2"), ("txtHeight1", "3"), ("txtHeight", "4.2"),
                ("txtWidth2", "2.6"), ("txtWidth1", "3.2"), ("txtWidth", "3.2"), ("txtMass2", "15000"), ("txtMass1", "25000"), ("txtMass", "40000"),
                ("txtHang", "1"), ("txtHand", "0.5"), ("txtORight", "0.3"), ("txtOLeft", "0.3"), ("txtFront", "2"),
                ("txtFrom", from), ("txtTo", "Dodoma"), ("txtVia", "Morogoro"),
                ("txtVR1", "T 123 ABC"), ("txtCR1", "C-1"), ("txtVR2", "T 456 DEF"), ("txtCR2", "C-2"),
                ("txtSpace0", "0"), ("txtSpace1", "3.5"), ("txtWeight0", weight1.ToString()), ("txtWeight1", weight2.ToString()),
                ("txtCaptcha", captcha ?? await b.Captcha()));
        }

        async Task<(long Id, string No)> Apply(Browser b, params (string, string, byte[])[] attachments)
        {
            await FillApplication(b, Day(3));
            await Submit(b, 9000, 17000, null, "Dar es Salaam", attachments);
            Assert.Contains("Your permit application successfully submitted", b.Html);
            return Latest();
        }

        [Fact]
        public async Task Applying_files_the_axles_and_attachment_and_the_application_lands_on_the_ALC_desk_with_an_SMS()
        {
            var started = DateTime.Now.AddSeconds(-1);
            var b = await Transporter("Apply Haulage");
            var (id, no) = await Apply(b, ("fuImages", "drawing.png", Pdf));

            Assert.Equal("Process", Db.Scalar("SELECT status FROM permit_apply WHERE application_no = @a", ("@a", id)));
            Assert.Equal(26000L, Convert.ToInt64(Db.Scalar("SELECT total_weight FROM permit_apply WHERE application_no = @a", ("@a", id))));
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM weight_ticket_axel a JOIN weight_ticket_gvm g ON g.weight_ticket_sno = a.weight_ticket_sno " +
                "WHERE g.permit_app_no = @n", ("@n", no))));
            Assert.Equal("ALC", Db.Scalar("SELECT status FROM application_status WHERE application_no = @a", ("@a", id)));
            Assert.Equal(Pdf, File.ReadAllBytes(Path.Combine(Uploads, "Drawings", no + "_drawing.png")));
            Assert.True(File.Exists(Path.Combine(Uploads, "Horse", no + "_2_trailer.pdf")));

            // the ALC officers get a text message of the new application
            Assert.Contains(Since(SmsDir, started),
                text => text.Contains("To: 255700000002") && text.Contains("Application No : " + no));

            await b.Get("Permit/Dashboard.aspx");
            Assert.Contains("'>1</a>", b.Html);

            var officer = new Browser();
            try
            {
                await officer.SignIn("officer@ministry.example", "Officer@2024");
                Assert.Contains(no, officer.Html);
            }
            finally
            {
                await officer.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task An_overloaded_vehicle_needs_drawings_and_weight_ticket_and_is_charged_from_the_overload_setup()
        {
            var b = await Transporter("Overload Haulage");
            await FillApplication(b, Day(3));
            long before = Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply"));

            // the single axle carries 2,000 kg over its 10,000, the vehicle 1,000 kg over its 28,000
            await Submit(b, 12000, 17000, null, "Dar es Salaam");
            Assert.Contains("Please upload cargo image / drawings", b.Html);
            Assert.Contains("Please upload weight ticket", b.Html);
            Assert.Equal(before, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply")));

            await Submit(b, 12000, 17000, null, "Dar es Salaam", ("fuImages", "drawing.png", Pdf), ("fuTan", "ticket.pdf", Pdf));
            Assert.Contains("Your permit application successfully submitted", b.Html);
            var (_, no) = Latest();

            object Charge(string column, string table, long overload) => Db.Scalar("SELECT " + column + " FROM " + table +
                " WHERE @w BETWEEN over_weight_from AND over_weight_to AND effective_date <= NOW() ORDER BY effective_date DESC LIMIT 1", ("@w", overload));
            decimal axle = Convert.ToDecimal(Charge("group1", "overload_axle", 2000)), gvm = Convert.ToDecimal(Charge("charge_amount", "overload_gvm", 1000));
            const string Ticket = "(SELECT weight_ticket_sno FROM weight_ticket_gvm WHERE permit_app_no = @n)";
            Assert.Equal(axle, Convert.ToDecimal(Db.Scalar("SELECT fees FROM weight_ticket_axel WHERE weight_ticket_sno = " + Ticket + " AND axel_no = '1'", ("@n", no))));
            Assert.Equal(gvm, Convert.ToDecimal(Db.Scalar("SELECT overload_gvm_fee FROM weight_ticket_gvm WHERE permit_app_no = @n", ("@n", no))));
            Assert.Equal(axle + gvm, Convert.ToDecimal(Db.Scalar("SELECT axel_gvm_surcharge FROM weight_ticket_surcharge WHERE weight_ticket_sno = " + Ticket, ("@n", no))));
        }

        [Fact]
        public async Task Animals_are_approved_for_payment_at_once_with_an_invoice_priced_at_the_fee_the_admin_set_and_a_control_number_asked_of_the_gateway()
        {
            var started = DateTime.Now.AddSeconds(-1);
            long setFee = new Random().Next(2000000, 2999999);   // a fee the admin sets on SetupFee prices the next application
            var admin = new Browser();
            await admin.SignIn("admin@ministry.example", "Admin@2024");
            await admin.Get("Admin/SetupFee.aspx");
            await admin.Post("btnSubmit", ("txtDays", setFee.ToString()));
            Assert.Equal("Permit fee successfully added", admin.Alert);
            try
            {
                var b = await Transporter("Cattle Haulage");
                await b.Get("Permit/ApplyPermit.aspx");
                await b.Post("ddlCargo", ("ddlCargo", "2"));
                await b.Post("ddlDCargo", ("ddlDCargo", "1101"));   // unstable: divisible animals, dimensions from the legal limits
                await b.Post("ddlAC", ("ddlAC", "1+2"));            // the axle loads are the allowed ones
                await b.Post("txtJDate", ("txtJDate", Day(2)));
                await b.PostFiles("btnSubmit", new[] { ("fuHorse1", "horse.pdf", Pdf), ("fuHorse2", "trailer.pdf", Pdf) },
                    ("txtCDetails", "20 cattle"), ("txtTP", "754333444"), ("txtFrom", "Arusha"), ("txtTo", "Mwanza"), ("txtVia", "Singida"),
                    ("txtVR1", "T 777 AAA"), ("txtVR2", "T 778 AAB"), ("txtCaptcha", await b.Captcha()));
                Assert.Contains("Your permit application successfully approved for payment", b.Html);
                var (id, no) = Latest();

                Assert.Equal("Approved for Payment", Db.Scalar("SELECT status FROM application_status WHERE application_no = @a", ("@a", id)));
                Assert.Equal(setFee, Convert.ToDecimal(Db.Scalar("SELECT total_fee FROM permit_invoice WHERE permit_app_no = @n", ("@n", no))));

                // the gateway's answer to the signed bill, as the page keeps it: accepted; its callback brings the control number to the invoice
                string answer = Since(Path.Combine(Uploads, "XML_STA"), started).Single(x => x.Contains("<BillId>" + no + "</BillId>"));
                Assert.Contains("<TrxStsCode>7101</TrxStsCode>", answer);
                Assert.Equal("Approved for Payment", Db.Wait("SELECT status FROM permit_apply WHERE application_no = @a AND status = 'Approved for Payment'", ("@a", id)));
                Assert.Matches("<PayCntrNum>99[0-9]{10}</PayCntrNum>", answer);
                string control = (string)Db.Scalar("SELECT control_no FROM permit_invoice WHERE permit_app_no = @n", ("@n", no));
                Assert.Contains("<PayCntrNum>" + control + "</PayCntrNum>", answer);

                // the transporter finds it in his inbox, its fee on the application and the control number on the invoice it links
                await b.Get("Permit/Inbox.aspx");
                Assert.Contains(">" + no + "<", b.Html);
                await b.Post(b.Row(new[] { no }, "lnkView"));
                Assert.Matches("lblPFee\">" + setFee.ToString("n0", CultureInfo.InvariantCulture) + "<", b.Html);
                await b.Get("Permit/GenerateInvoice.aspx?pID=" + Id(id));
                Assert.Contains("(Control Number : " + control + ")", Download.PdfText(b.Bytes));
            }
            finally
            {
                Db.Scalar("DELETE FROM permit_fee WHERE fee = @f", ("@f", setFee));
            }
        }

        [Fact]
        public async Task Mistakes_are_answered_and_nothing_is_filed()
        {
            var b = await Transporter("Careless Haulage");
            await FillApplication(b, Day(-2));
            long before = Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply"));

            await Submit(b, 9000, 17000, "WRONG1", "");
            Assert.Contains("Journey date should not be before today", b.Html);
            Assert.Contains("Please enter from", b.Html);
            Assert.Contains("Invalid captcha", b.Html);
            Assert.DoesNotContain("successfully", b.Html);
            Assert.Equal(before, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply")));
        }

        [Fact]
        public async Task A_registration_number_given_twice_is_refused_and_nothing_is_filed()
        {
            var b = await Transporter("Twice Haulage");
            await FillApplication(b, Day(3));
            long before = Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply"));
            await Submit(b, 9000, 17000, "WRONG1", "Dar es Salaam");   // the page comes back with what was entered

            await b.PostFiles("btnSubmit", new[] { ("fuHorse1", "horse.pdf", Pdf), ("fuHorse2", "trailer.pdf", Pdf) },
                ("txtVR2", "T 123 ABC"), ("txtCaptcha", await b.Captcha()));
            Assert.Equal("Registration numbers of vehicles and escort vehicles must not repeat", b.Alert);
            Assert.Equal(before, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_apply")));
        }

        async Task<(long Id, string No)> ApplyAndReturn(Browser b)
        {
            var (id, no) = await Apply(b);
            Db.Scalar("UPDATE permit_apply SET status = 'Return to Applicant' WHERE application_no = @a", ("@a", id));
            Db.Scalar("UPDATE application_status SET status = 'Return to Applicant', status_id = 0 WHERE application_no = @a", ("@a", id));
            return (id, no);
        }

        [Fact]
        public async Task A_returned_application_is_edited_and_goes_back_to_the_ALC()
        {
            var b = await Transporter("Edit Haulage");
            var (id, no) = await ApplyAndReturn(b);

            await b.Get("Permit/UpdatePermit.aspx?pID=" + Id(id));      // the link of EditApplications
            Assert.Contains(no, b.Html);
            Assert.Matches("value=\"Morogoro\"[^>]*txtVia", b.Html);
            await b.PostFiles("btnSubmit", new[] { ("fuTan", "ticket.pdf", Pdf) },
                ("txtVia", "Chalinze"), ("txtWeight0", "8000"), ("txtComments", "Weights corrected"), ("txtCaptcha", await b.Captcha()));
            Assert.Contains("Your permit application successfully updated", b.Html);

            Assert.Equal("Process", Db.Scalar("SELECT status FROM permit_apply WHERE application_no = @a", ("@a", id)));
            Assert.Equal("Chalinze", Db.Scalar("SELECT route_via FROM permit_apply WHERE application_no = @a", ("@a", id)));
            Assert.Equal(25000L, Convert.ToInt64(Db.Scalar("SELECT total_weight FROM permit_apply WHERE application_no = @a", ("@a", id))));
            Assert.Equal(no + "_ticket.pdf", Db.Scalar("SELECT weight_ticket FROM permit_apply WHERE application_no = @a", ("@a", id)));
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT status_id FROM application_status WHERE application_no = @a", ("@a", id))));
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_comments WHERE application_no = @a AND comments = 'Weights corrected'", ("@a", id))));

            // once approved for payment it is no longer open for edits
            Db.Scalar("UPDATE permit_apply SET status = 'Approved for Payment' WHERE application_no = @a", ("@a", id));
            await b.Get("Permit/UpdatePermit.aspx?pID=" + Id(id));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
        }

        [Fact]
        public async Task An_application_keeps_its_sizes_when_the_load_type_changes_and_an_edited_one_bears_an_emptied_height()
        {
            var b = await Transporter("Size Haulage");
            var (id, no) = await ApplyAndReturn(b);

            await b.Get("Permit/UpdatePermit.aspx?pID=" + Id(id));
            await b.Post("ddlLoad", ("ddlLoad", "1100"));                   // Divisible: still no unstable animals
            Assert.Matches("value=\"20\"[^>]*txtLength\"", b.Html);
            await b.Post("txtHeight", ("txtHeight", ""));
            Assert.Contains(no, b.Html);
            await b.Post("txtWidth", ("txtWidth", "3.5"));                  // the height box is still empty
            Assert.Contains(no, b.Html);

            await FillApplication(b, Day(3));                                // a new application keeps them too
            await b.Post("ddlLoad", ("ddlLoad", "1100"), ("txtLength", "20"));
            Assert.Matches("value=\"20\"[^>]*txtLength\"", b.Html);
        }

        [Fact]
        public async Task The_application_shows_its_details_documents_and_once_approved_its_fee()
        {
            var b = await Transporter("View Haulage");
            var (id, no) = await Apply(b, ("fuImages", "drawing.png", Pdf));
            Db.Scalar("UPDATE permit_apply SET status = 'Approved for Payment' WHERE application_no = @a", ("@a", id));
            Db.Scalar("UPDATE application_status SET status = 'Approved for Payment', status_id = 4 WHERE application_no = @a", ("@a", id));

            await b.Get("Permit/ViewPermit.aspx?pID=" + Id(id));
            Assert.Contains(no, b.Html);
            Assert.Matches("value=\"17,000\"[^>]*lblWeight1", b.Html);
            Assert.Contains("PayOptions.aspx?pID=" + Id(id), b.Html);
            long fee = Convert.ToInt64(Db.Scalar("SELECT fee FROM permit_fee WHERE history IS NULL OR history != 'yes' ORDER BY permit_fee_sno DESC LIMIT 1"));
            Assert.Matches("id=\"[^\"]*lblPFee\">" + fee.ToString("n0", CultureInfo.InvariantCulture) + "<", b.Html);

            await b.Post("lnkImages");
            Assert.Equal(Encoding.ASCII.GetString(Pdf), b.Html);

            await b.Get("Permit/ViewPermit1.aspx?pID=" + Id(id));       // the link of SetupNotify
            Assert.Contains(no, b.Html);
            Assert.Matches("value=\"T 456 DEF\"[^>]*lblVR2", b.Html);
        }

        long ApprovedPermit(string status) => Db.NewApplication(email, status).Id;

        [Fact]
        public async Task Another_transporters_application_sends_him_to_his_dashboard()
        {
            string owner = Db.NewTransporter("Owner Haulage");
            var (id, _) = Db.NewApplication(owner, "Approved for Payment");
            var b = await Transporter("Other Haulage");
            var (own, no) = Db.NewApplication(email, "Approved for Payment");
            await b.Get("Permit/ViewApplication.aspx?pID=" + Id(own));
            Assert.Contains(no, b.Html);

            foreach (string page in new[] { "ViewPermit", "ViewPermit1", "ViewApplication", "PermitSchedule", "Schedules", "UpdateSchedule", "VASchedules", "ViewSchedule" })
            {
                await b.Get("Permit/" + page + ".aspx?pID=" + Id(id));
                Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            }
            await b.Get("Permit/UpdatePermit.aspx?pID=" + Id(Db.NewApplication(owner, "Return to Applicant").Id));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);

            // nor is the owner's schedule shown or changed through his own application
            object sno = Db.Scalar("INSERT INTO permit_schedule (application_no, travel_date, parking_place) SELECT permit_app_no, NOW(), 'Moshi depot' FROM permit_apply WHERE application_no = @a; SELECT LAST_INSERT_ID()", ("@a", id));
            await b.Get("Permit/UpdateSchedule.aspx?sid=" + Id(sno) + "&pID=" + Id(own));
            Assert.DoesNotContain("Moshi depot", b.Html);
            await b.Post("btnReg", ("txtFDate", Day(6)), ("txtFrom", "Morogoro"), ("txtTo", "Dodoma"), ("txtTFrom", "06:00"), ("txtTTo", "11:00"), ("txtDistance", "260"), ("txtPlace", "Dodoma yard"));
            Assert.Equal("Moshi depot", Db.Scalar("SELECT parking_place FROM permit_schedule WHERE sno = @s", ("@s", sno)));
        }

        [Fact]
        public async Task A_download_serves_the_applications_own_drawing_and_no_other_file()
        {
            var b = await Transporter("Drawing Haulage");
            var (id, no) = Db.NewApplication(email, "Approved for Payment");
            Db.Scalar("UPDATE permit_apply SET cargo_drawings = @d, drawings_ct = 'application/pdf' WHERE application_no = @a", ("@d", no + "_drawing.pdf"), ("@a", id));
            string folder = Path.Combine(Root, "PresentationLayer", "src", "Uploads", "Route");
            File.WriteAllBytes(Path.Combine(folder, no + "_drawing.pdf"), Pdf);
            File.WriteAllText(Path.Combine(folder, no + "_survey.txt"), "another survey");
            try
            {
                string page = "Permit/ViewDownload.aspx?pID=" + Id(id) + "&type=" + Uri.EscapeDataString(Id("Route")) + "&file=";
                await b.Get(page + Uri.EscapeDataString(Id(no + "_drawing.pdf")));
                Assert.Equal(Pdf, b.Bytes);
                await b.Get(page + Uri.EscapeDataString(Id(no + "_survey.txt")));
                Assert.DoesNotContain("another survey", b.Html);
            }
            finally
            {
                File.Delete(Path.Combine(folder, no + "_drawing.pdf"));
                File.Delete(Path.Combine(folder, no + "_survey.txt"));
            }
        }

        [Fact]
        public async Task A_travel_schedule_of_an_approved_permit_is_added_changed_and_deleted()
        {
            var b = await Transporter("Schedule Haulage");
            long id = ApprovedPermit("Approved for Payment");

            await b.Get("Permit/ViewPermit.aspx?pID=" + Id(id));
            await b.Post("lnkAddSch");
            Assert.Equal("/Permit/VASchedules.aspx", b.Page);
            await b.Post("btnSubmit", ("txtFDate", Day(5)), ("txtFrom", "Dar es Salaam"), ("txtTo", "Chalinze"), ("txtTFrom", "06:00"), ("txtTTo", "10:00"),
                ("txtDistance", "110"), ("txtPlace", "Chalinze weighbridge"));
            Assert.Contains("Schedule successfully added", b.Html);

            await b.Get("Permit/VASchedules.aspx?pID=" + Id(id));
            await b.Post("btnUpdate", ("txtFDate", Day(5)), ("txtFrom", "Dar es Salaam"), ("txtTo", "Morogoro"), ("txtTTo", "10:00"), ("txtTFrom", "06:00"),
                ("txtDistance", "190"), ("txtPlace", "Chalinze weighbridge"));
            Assert.Contains("Please select the schedule", b.Html);

            await b.Post("gvDept$ctl02$rbDept", ("gvDept$ctl02$rbDept", "rbDept"));
            Assert.Matches("value=\"Chalinze weighbridge\"[^>]*txtPlace", b.Html);
            await b.Post("btnUpdate", ("txtTo", "Morogoro"), ("txtDistance", "190"));
            Assert.Contains("Schedule successfully updated", b.Html);
            const string Schedule = "SELECT {0} FROM permit_schedule WHERE application_no = (SELECT permit_app_no FROM permit_apply WHERE application_no = @a)";
            Assert.Equal("Morogoro", Db.Scalar(string.Format(Schedule, "travel_to"), ("@a", id)));
            Assert.Equal(190, Convert.ToInt32(Db.Scalar(string.Format(Schedule, "distance"), ("@a", id))));

            await b.Get("Permit/VASchedules.aspx?pID=" + Id(id));
            await b.Post("gvDept$ctl02$rbDept", ("gvDept$ctl02$rbDept", "rbDept"));
            await b.Post("btnDelete");
            Assert.Contains("Existing schedule successfully deleted", b.Html);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar(string.Format(Schedule, "COUNT(*)"), ("@a", id))));
        }

        /// <summary>The transporter's PermitSchedule form of his permit, sent with a day and a start time: Morogoro to Dodoma, parking at Dodoma yard.</summary>
        internal static async Task EnterSchedule(Browser b, long id, string day, string timeFrom)
        {
            await b.Get("Permit/PermitSchedule.aspx?pID=" + Id(id));
            await b.Post("btnReg", ("txtFDate", day), ("txtFrom", "Morogoro"), ("txtTo", "Dodoma"), ("txtTFrom", timeFrom), ("txtTTo", "11:00"), ("txtDistance", "260"),
                ("txtPlace", "Dodoma yard"));
        }

        [Fact]
        public async Task Travel_schedules_are_listed_edited_and_viewed_until_the_permit_is_issued()
        {
            var b = await Transporter("Route Haulage");
            long id = ApprovedPermit("Fee Paid");

            await EnterSchedule(b, id, "", "6 am");
            Assert.Contains("Please enter travel date", b.Html);
            Assert.Contains("Please enter time as HH:MM", b.Html);
            await EnterSchedule(b, id, Day(6), "06:00");
            Assert.Contains("Schedule successfully added", b.Html);

            await b.Get("Permit/Schedules.aspx?pID=" + Id(id));
            Assert.Contains("Dodoma yard", b.Html);
            await b.Post("gvDept$ctl02$lnkView");
            Assert.Equal("/Permit/UpdateSchedule.aspx", b.Page);
            await b.Post("btnReg", ("txtPlace", "Dodoma parking"));
            Assert.Equal("/Permit/Schedules.aspx", b.Page);
            Assert.Contains("Dodoma parking", b.Html);

            await b.Get("Permit/ViewSchedule.aspx?pID=" + Id(id));
            Assert.Matches("lblPlace\">Dodoma parking<", b.Html);

            Db.Scalar("UPDATE permit_apply SET status = 'Issued Permit' WHERE application_no = @a", ("@a", id));
            await b.Get("Permit/PermitSchedule.aspx?pID=" + Id(id));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
        }
    }
}
