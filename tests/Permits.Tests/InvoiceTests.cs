using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // The invoice, receipt and permit documents, and the bills of the payment gateway (the stand-in on 127.0.0.1:8085).
    // Each test makes its own transporter and application, as the approval leaves it: forwarded by the ALC officer,
    // approved for payment, with its weight ticket and invoice (400,000 TZS for 150 + 25 USD).
    [Collection("site")]
    public class InvoiceTests
    {
        const string Gateway = "http://127.0.0.1:8085/";

        internal record Application(string Email, long Id, string No, long Invoice);

        /// <summary>An application approved for payment; control is its invoice's control number (null: still waited for).</summary>
        internal static Application Approved(string company, string control)
        {
            string email = Db.NewTransporter(company);
            long transporter = Convert.ToInt64(Db.Scalar("SELECT transporter_id FROM transporter_reg WHERE email_id = @e", ("@e", email)));
            var (id, no) = Db.NewApplication(email, control == null ? "Waiting for Control No" : "Approved for Payment");
            Db.Scalar("INSERT INTO application_status (application_no, status, status_id, comments_from) VALUES (@a, 'Approved for Payment', 4, 'DSE')", ("@a", id));
            Db.Scalar("INSERT INTO permit_comments (application_no, transporter_id, comments, designation, status, status_id, comments_from, comments_given, audit_by) VALUES " +
                "(@a, @t, 'Complete', 'ALC', 'Forward to ALE', 2, 'ALC', 'ALE', 2), (@a, @t, 'Approved', 'DSE', 'Approved for Payment', 4, 'ADS', 'DSE', 2)", ("@a", id), ("@t", transporter));
            Db.Scalar("INSERT INTO permit_vehicle_details (permit_app_no, vehicle_sno, registration_no) VALUES (@n, 1, 'T 713 XYZ')", ("@n", no));
            long ticket = Convert.ToInt64(Db.Scalar("INSERT INTO weight_ticket_gvm (permit_app_no, axel_configuration, cargo_details, route_from, route_to, route_via, " +
                "gvm_actual_weight, gvm_allowed_weight, pfee, psurcharge, pdays, iedays) VALUES (@n, '1+2+2', 'Mobile crane', 'Dar es Salaam', 'Mwanza', 'Dodoma', 61000, 56000, 1, 1, 1, 1); " +
                "SELECT LAST_INSERT_ID()", ("@n", no)));
            Db.Scalar("INSERT INTO weight_ticket_surcharge (weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (@w, 25, 2.5, 'GVM')", ("@w", ticket));
            long invoice = Convert.ToInt64(Db.Scalar("INSERT INTO permit_invoice (permit_app_no, permit_fee, surcharge_fee, total_fee, total_fee_local, bot, exchange_date, " +
                "expired_date, control_no, status, audit_by) VALUES (@n, 150, 25, 175, 400000, 2300, NOW(), NOW() + INTERVAL 14 DAY, @c, 'Pending', 2); SELECT LAST_INSERT_ID()",
                ("@n", no), ("@c", control)));
            return new Application(email, id, no, invoice);
        }

        /// <summary>The application paid (receipt number receipt) and its permit issued.</summary>
        internal static void Issued(Application a, string receipt)
        {
            Db.Scalar("UPDATE permit_apply SET status = 'Issued Permit' WHERE application_no = @a", ("@a", a.Id));
            Db.Scalar("INSERT INTO payment_table (application_no, payment_trans_no, receipt_no, payment_date, control_num, amount, pay_name, payment_type, status, bot) " +
                "SELECT permit_app_no, @r, @r, NOW(), control_no, 400000, 'Payer', 'GePG', 'Passed', 2300 FROM permit_invoice WHERE sno = @i", ("@r", receipt), ("@i", a.Invoice));
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, invoice_no, transporter_name, authorized, examined, permit_fee, surcharge_fee, receipt_no, " +
                "permit_fee_date, status) SELECT COALESCE(MAX(permit_no), 1000) + 1, @n, NOW(), @i, 'x', 'Director of Roads', 'Asha Officer', 150, 25, @r, NOW(), 'Issued' FROM permit_details",
                ("@n", a.No), ("@i", a.Invoice), ("@r", receipt));
        }

        /// <summary>The invoice's control number, once the gateway's callback has brought it.</summary>
        static string Control(Application a) => Db.Wait("SELECT control_no FROM permit_invoice WHERE sno = @i", ("@i", a.Invoice)) as string;

        /// <summary>The test's own call to the gateway stand-in: the bill is paid.</summary>
        static async Task Pay(string bill)
        {
            using var http = new HttpClient();
            var r = await http.PostAsync(Gateway + "paid", new StringContent(bill));
            Assert.StartsWith("RCT", await r.Content.ReadAsStringAsync());
        }

        static async Task<Browser> Officer()
        {
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            return b;
        }

        [Fact]
        public async Task Transporter_downloads_his_invoice_as_a_pdf_holding_its_number_and_amount()
        {
            var a = Approved("Invoice Pdf Ltd", "991300" + new Random().Next(100000, 999999));
            var b = new Browser();
            await b.SignIn(a.Email, "Transport@2024");
            await b.Get("Permit/ViewPermit.aspx?pID=" + Id(a.Id));
            Assert.Contains("GenerateInvoice.aspx?pID=" + Id(a.Id), b.Html);

            await b.Get("Permit/GenerateInvoice.aspx?pID=" + Id(a.Id));
            Assert.Equal("%PDF", Encoding.ASCII.GetString(b.Bytes, 0, 4));
            string pdf = Download.PdfText(b.Bytes);
            Assert.Contains("(Invoice No." + a.Invoice + ")", pdf);
            Assert.Contains("(Control Number : " + Control(a) + ")", pdf);
            Assert.Contains("(Total fee = 175.00 USD)", pdf);
            Assert.Contains("(Total fee in Tshs  400,000)", pdf);
            Assert.Contains("(Approved  By : Asha Officer)", pdf);
        }

        [Fact]
        public async Task Staff_open_the_invoice_from_the_archive_and_download_it()
        {
            var a = Approved("Archive Invoice Ltd", "991300" + new Random().Next(100000, 999999));
            var b = await Browser.Admin();
            await b.Get("Admin/ViewArchPermit.aspx?pID=" + Id(a.Id));
            Assert.Contains("ViewInvoice.aspx?pID=" + Id(a.Id), b.Html);
            await b.Get("Admin/ViewInvoice.aspx?pID=" + Id(a.Id));
            Assert.Contains("Invoice No : " + a.Invoice, b.Html);
            Assert.Contains("Total fee in Tshs  400,000", b.Html);
            await b.Post("lnkInvoice");
            Assert.Contains("(Invoice No." + a.Invoice + ")", Download.PdfText(b.Bytes));

            var o = await Officer();
            try
            {
                await o.Get("Admin/Employee/ViewInvoice.aspx?pID=" + Id(a.Id));
                Assert.Contains("Control Number : " + Control(a), o.Html);
                await o.Post("lnkInvoice");                       // the file made above
                Assert.Contains("(Total fee = 175.00 USD)", Download.PdfText(o.Bytes));

                await o.Get("Admin/Employee/ViewInvoice.aspx?pID=not-an-id");
                Assert.Equal("/Admin/Employee/Dashboard.aspx", o.Page);
            }
            finally
            {
                await o.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Receipt_of_a_paid_application_shows_the_payment_and_downloads_as_pdf()
        {
            var a = Approved("Receipt Pdf Ltd", "991300" + new Random().Next(100000, 999999));
            string receipt = new Random().Next(100000, 999999).ToString();
            Issued(a, receipt);
            var o = await Officer();
            try
            {
                await o.Get("Admin/Employee/ViewArchPermit.aspx?pID=" + Id(a.Id));
                Assert.Contains("ViewReceipt.aspx?pID=" + Id(a.Id), o.Html);
                await o.Get("Admin/Employee/ViewReceipt.aspx?pID=" + Id(a.Id));
                Assert.Contains("Receipt No." + receipt, o.Html);
                Assert.Contains("Total fee USD 175.00 equv. 400000 TShs", o.Html);
                await o.Post("lnkReceipt");
                string pdf = Download.PdfText(o.Bytes);
                Assert.Contains("(Receipt No." + receipt + ")", pdf);
                Assert.Contains("(Total fee USD 175.00 equv. 400000 TShs)", pdf);

                await o.Get("Admin/Employee/Receipt.aspx?pID=" + Id(a.Id));   // where the approval sends the employee
                Assert.Contains("Permit fee USD 150 equv. 345000 TShs", o.Html);
                await o.Get("Admin/Employee/PermitFee.aspx?pID=" + Id(a.Id));
                Assert.Matches("<td>1\\+2\\+2</td><td>61000</td><td>56000</td>", o.Html);
            }
            finally
            {
                await o.Get("Admin/Employee/Logout.aspx");
            }

            var t = new Browser();
            await t.SignIn(a.Email, "Transport@2024");
            await t.Get("Permit/GenerateReceipt.aspx?pID=" + Id(a.Id));
            Assert.Contains("(Receipt No." + receipt + ")", Download.PdfText(t.Bytes));
        }

        [Fact]
        public async Task A_receipt_is_refused_for_an_application_without_a_permit()
        {
            var a = Approved("Unpaid Ltd", "991300" + new Random().Next(100000, 999999));
            var b = await Browser.Admin();
            await b.Get("Admin/ViewReceipt.aspx?pID=" + Id(a.Id));
            Assert.Equal("/Admin/Dashboard.aspx", b.Page);
        }

        [Fact]
        public async Task A_receipt_of_a_permit_issued_without_a_payment_is_refused_and_leaves_no_file()
        {
            var a = Approved("Direct Permit Ltd", "991300" + new Random().Next(100000, 999999));
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, permit_fee, surcharge_fee, status) " +
                "SELECT COALESCE(MAX(permit_no), 1000) + 1, @n, NOW(), 'x', 150, 25, 'Issued' FROM permit_details", ("@n", a.No));
            var t = new Browser();
            await t.SignIn(a.Email, "Transport@2024");
            await t.Get("Permit/GenerateReceipt.aspx?pID=" + Id(a.Id));
            Assert.Equal("/Permit/Dashboard.aspx", t.Page);
            Assert.False(File.Exists(Path.Combine(Uploads, "Receipts", a.No + ".pdf")));
        }

        [Fact]
        public async Task Another_transporters_invoice_and_receipt_send_him_to_his_dashboard()
        {
            var a = Approved("Owner Invoice Ltd", "991300" + new Random().Next(100000, 999999));
            Issued(a, new Random().Next(100000, 999999).ToString());
            var b = new Browser();
            await b.SignIn(Db.NewTransporter("Other Invoice Ltd"), "Transport@2024");
            foreach (string page in new[] { "GenerateInvoice", "GenerateReceipt" })
            {
                await b.Get("Permit/" + page + ".aspx?pID=" + Id(a.Id));
                Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            }
        }

        [Fact]
        public async Task Permit_page_shows_the_issued_permit_with_the_fees_paid()
        {
            var a = Approved("Permit Page Ltd", "991300" + new Random().Next(100000, 999999));
            Issued(a, new Random().Next(100000, 999999).ToString());
            var b = new Browser();
            await b.SignIn(a.Email, "Transport@2024");
            await b.Get("Permit/Permit.aspx?pID=" + Id(a.Id));
            Assert.Contains("vide application No " + a.No, b.Html);
            Assert.Contains(">T 713 XYZ</span>", b.Html);
            Assert.Contains("USD 150 has been paid Vide ERV.Nos " + a.Invoice + " of", b.Html);
            Assert.Contains("Surcharge fee of 10 X 25.00 USD", b.Html);
        }

        [Fact]
        public async Task Control_number_asked_from_the_waiting_list_reaches_the_invoice()
        {
            var a = Approved("Control Number Ltd", null);
            var o = await Officer();
            try
            {
                await o.Get("Admin/Employee/Dashboard.aspx");
                await o.Post("btnControl");                        // "Waiting for control number: Resend"
                Assert.Equal("/Admin/Employee/ContN.aspx", o.Page);
                await o.Post(o.Row(new[] { a.No }, "lnkView"));
                Assert.Equal("Successfully Received Control No", o.Alert);

                Assert.Equal("Approved for Payment", Db.Wait("SELECT status FROM permit_apply WHERE application_no = @a AND status = 'Approved for Payment'", ("@a", a.Id)));
                Assert.Matches("^9920[0-9]{8}$", Control(a));
                await o.Get("Admin/Employee/ContN.aspx");
                Assert.DoesNotContain(a.No, o.Html);
                await o.Get("Admin/Employee/ViewInvoice.aspx?pID=" + Id(a.Id));
                Assert.Contains("Control Number : " + Control(a), o.Html);
            }
            finally
            {
                await o.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task A_bill_sent_again_keeps_its_control_number_and_an_unknown_one_is_refused()
        {
            var a = Approved("Resend Ltd", null);
            var b = await Browser.Admin();
            await b.Get("Admin/SubGEPG.aspx");
            await b.Post("btnSearch", ("txtSearch", a.No));
            Assert.Equal("Successfully Received Control No", b.Alert);
            string control = Control(a);
            await b.Post("btnSearch", ("txtSearch", a.No));
            Assert.Equal("Control No Already Received", b.Alert);
            Assert.Equal(control, Control(a));
            await b.Post("btnSearch", ("txtSearch", "T13-NONE"));
            Assert.Equal("Application no does not exist", b.Alert);
        }

        [Fact]
        public async Task Cancelled_bill_is_cancelled_in_the_database_and_a_paid_one_is_refused()
        {
            var a = Approved("Cancel Ltd", null);
            var paid = Approved("Paid Bill Ltd", null);
            var b = await Browser.Admin();
            await b.Get("Admin/SubGEPG.aspx");
            await b.Post("btnSearch", ("txtSearch", a.No));
            await b.Post("btnSearch", ("txtSearch", paid.No));
            await Pay(paid.No);

            var o = await Officer();
            try
            {
                Assert.Contains("href='CancelInvoice.aspx'", o.Html);     // the ALC's menu
                await o.Get("Admin/Employee/CancelInvoice.aspx");
                await o.Post("btnSearch", ("txtSearch", a.No), ("txtCMT", "Wrong fee"));
                Assert.Equal("7283: Invoice No. Cancelled", o.Alert);
                Assert.Equal("Cancelled", Db.Scalar("SELECT status FROM permit_invoice WHERE sno = @i", ("@i", a.Invoice)));
                await o.Post("btnSearch", ("txtSearch", a.No), ("txtCMT", "Wrong fee"));
                Assert.Equal("Invoice No. does not exist", o.Alert);

                await o.Post("btnSearch", ("txtSearch", paid.No), ("txtCMT", "Wrong fee"));
                Assert.Equal("7201: Invoice Not Cancelled", o.Alert);
                Assert.Equal("Pending", Db.Scalar("SELECT status FROM permit_invoice WHERE sno = @i", ("@i", paid.Invoice)));
            }
            finally
            {
                await o.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Cancel_page_offers_the_application_numbers_with_an_invoice()
        {
            var a = Approved("Ticket Ltd", "991300" + new Random().Next(100000, 999999));
            var b = await Browser.Admin();
            await b.Get("Admin/CancelInvoice.aspx");
            // the page's own call, in the administrator's session (the page method answers no one else)
            var http = b.Http;
            var r = await http.PostAsync(SiteFixture.Base + "Admin/CancelInvoice.aspx/GetTickets",
                new StringContent(JsonSerializer.Serialize(new { Ticket = a.No.Substring(0, 10) }), Encoding.UTF8, "application/json"));
            using var json = JsonDocument.Parse(await r.Content.ReadAsStringAsync());
            Assert.Equal(new[] { a.No }, json.RootElement.GetProperty("d").EnumerateArray().Select(x => x.GetString()));
        }

        [Fact]
        public async Task Reconciliation_records_the_bill_marked_paid_and_no_other()
        {
            var paid = Approved("Reconciled Ltd", null);
            var unpaid = Approved("Unreconciled Ltd", null);
            var b = await Browser.Admin();
            Assert.Contains("Admin/Reconci.aspx", b.Html);             // the admin menu
            await b.Get("Admin/SubGEPG.aspx");
            await b.Post("btnSearch", ("txtSearch", paid.No));
            await b.Post("btnSearch", ("txtSearch", unpaid.No));
            await Pay(paid.No);

            await b.Get("Admin/Reconci.aspx");
            await b.Post("btnSearch", ("txtFDate", Day(0)), ("ddlOpt", "1"));
            Assert.Equal("7101: Code", b.Alert);
            Db.Wait("SELECT sno FROM reconciliation WHERE bill_id = @b", ("@b", paid.No));
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM reconciliation WHERE bill_id = @b AND control_no = @c AND amount = 400000",
                ("@b", paid.No), ("@c", Control(paid)))));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM reconciliation WHERE bill_id = @b", ("@b", unpaid.No))));

            await b.Get("Admin/Reconci.aspx");
            await b.Post("btnPdf");
            Assert.Contains("(" + paid.No + ")", Download.PdfText(b.Bytes));

            await b.Get("Admin/Reconci.aspx");
            await b.Post("btnSearch", ("txtFDate", ""), ("ddlOpt", "1"));
            Assert.Contains("Select the date", b.Html);
            Assert.Equal("", b.Alert);
        }

        [Fact]
        public async Task Payment_request_for_a_control_number_reaches_the_gateway()
        {
            var a = Approved("Payment Request Ltd", "991300" + new Random().Next(100000, 999999));
            string transaction = "TRX-" + a.No;
            Db.Scalar("INSERT INTO payment_service (application_no, payment_trans_no, control_num, bill_amount, audit_date) VALUES (@n, @t, @c, 400000, NOW())",
                ("@n", a.No), ("@t", transaction), ("@c", Control(a)));
            var b = await Browser.Admin();
            await b.Get("Admin/PayPermit.aspx");
            await b.Post("btnSubmit", ("txtVeh", Control(a)));
            Assert.Single(Directory.GetFiles("/var/lib/permits/gepg/payments").Select(File.ReadAllText),
                x => x.Contains("CrtNum=" + Control(a)) && x.Contains("TrxId=" + transaction) && x.Contains("BillAmt=400000"));

            await b.Post("btnSubmit", ("txtVeh", "000000"));
            Assert.Equal("Control no does not exists", b.Alert);
        }

        [Fact]
        public async Task Permit_payments_between_two_dates_list_the_payment_with_its_contact_person()
        {
            var a = Approved("Payments List Ltd", "991300" + new Random().Next(100000, 999999));
            string receipt = new Random().Next(100000, 999999).ToString();
            Issued(a, receipt);
            var b = await Browser.Admin();
            await b.Get("Admin/PMT.aspx");
            await b.Post("btnSubmit", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            Assert.Matches("(?s)<td>Insert</td><td>" + receipt + "</td><td>" + receipt + "</td><td>[0-9]+</td><td>" + a.No + "</td>(?:(?!</tr>).)*<td>Payments List Ltd Contact</td>", b.Html);
            await b.Post("btnExcel", ("txtFDate", Day(0)), ("txtTDate", Day(0)));
            string sheet = Download.XlsxText(b.Bytes);
            Assert.Contains(">" + receipt + "<", sheet);
            Assert.Contains(">" + a.No + "<", sheet);
        }

        [Fact]
        public async Task Reports_portal_register_enters_an_issued_permit()
        {
            var a = Approved("Register Ltd", "991300" + new Random().Next(100000, 999999));
            Issued(a, new Random().Next(100000, 999999).ToString());
            // the page stops at the first permit it cannot enter: other tests' permits are held as entered meanwhile
            string held = "held " + a.No;
            Db.Scalar("INSERT INTO mis_olp (permit_application_no, letterno) SELECT application_no, @h FROM permit_details WHERE application_no <> @n " +
                "AND application_no NOT IN (SELECT permit_application_no FROM mis_olp WHERE permit_application_no IS NOT NULL)", ("@h", held), ("@n", a.No));
            try
            {
                var b = await Browser.Admin();
                await b.Get("Admin/RALRERIAInsert.aspx");
                Assert.Equal("Register Ltd", Db.Scalar("SELECT ms FROM mis_olp WHERE permit_application_no = @n", ("@n", a.No)));
                Assert.Equal("T 713 XYZ", Db.Scalar("SELECT truckregno FROM mis_olp WHERE permit_application_no = @n", ("@n", a.No)));
                Assert.Equal(150m, Db.Scalar("SELECT c.usd FROM mis_olpc c JOIN mis_olp o ON o.sno = c.permitid WHERE o.permit_application_no = @n", ("@n", a.No)));
            }
            finally
            {
                Db.Scalar("DELETE FROM mis_olp WHERE letterno = @h", ("@h", held));
            }
        }
    }
}
