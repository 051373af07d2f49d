using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static Permits.Tests.SiteFixture;

namespace Permits.Tests
{
    // Paying the permit invoice: by card at the card server (PermitFee1) or the control-number portal (PermitFee),
    // through the bank (CRDBOptions), the exchange rate of the central bank, and the payment status.
    [Collection("site")]
    public class PaymentTests
    {
        const string Gateway = "http://127.0.0.1:8088/";   // stubs/CardGateway
        const decimal Rate = 2505m;                          // stubs/ExchangeRates/rates.json: 250500.00 TZS for 100 USD

        /// <summary>The test's own call to the card gateway: this bill (invoice or control number) is paid.</summary>
        internal static async Task MarkPaid(object bill)
        {
            using var http = new HttpClient();
            await http.GetStringAsync(Gateway + "paid?bill=" + bill);
        }

        /// <summary>
        /// An application of the transporter as the approval leaves it: approved for payment after the ALC and the DSE, its
        /// weight ticket with the fee and surcharge in force and a 2.5 overload surcharge, and its pending invoice with a
        /// control number. Gives the application, its number, the invoice, the control number and the fee in dollars.
        /// </summary>
        static (long Id, string No, long Invoice, string Control, decimal Fee) Approved(string email)
        {
            var (id, no) = Db.NewApplication(email, "Approved for Payment", "1+2+3");
            string control = "9912" + no.Substring(5);
            Db.Scalar("INSERT INTO application_status (application_no, status, status_id, comments_from) VALUES (@a, 'Approved for Payment', 4, 'DSE')", ("@a", id));
            Db.Scalar("INSERT INTO permit_comments (application_no, transporter_id, comments, designation, status, status_id, comments_from, comments_given, audit_by) " +
                "SELECT application_no, transporter_id, 'Checked', 'ALC', 'Forward to DSE', 3, 'ALC', 'ALC', 2 FROM permit_apply WHERE application_no = @a UNION ALL " +
                "SELECT application_no, transporter_id, 'Approved', 'DSE', 'Approved for Payment', 4, 'ADS', 'DSE', 1100 FROM permit_apply WHERE application_no = @a", ("@a", id));
            long feeRow = Convert.ToInt64(Db.Scalar("SELECT MAX(permit_fee_sno) FROM permit_fee WHERE history IS NULL OR history != 'yes'"));
            long surchargeRow = Convert.ToInt64(Db.Scalar("SELECT MAX(sno) FROM surcharge WHERE history IS NULL OR history != 'yes'"));
            decimal permitFee = Convert.ToDecimal(Db.Scalar("SELECT fee FROM permit_fee WHERE permit_fee_sno = @f", ("@f", feeRow)));
            decimal surcharge = 2.5m * Convert.ToDecimal(Db.Scalar("SELECT s_surcharge FROM surcharge WHERE sno = @s", ("@s", surchargeRow)));
            long ticket = Convert.ToInt64(Db.Scalar(
                "INSERT INTO weight_ticket_gvm (permit_app_no, axel_configuration, gvm_actual_weight, gvm_allowed_weight, overload_gvm_weight, overload_gvm_fee, pfee, psurcharge, pdays, iedays) " +
                "VALUES (@n, '1+2+3', 52000, 48000, 4000, 20, @f, @s, 1, 1); SELECT LAST_INSERT_ID();", ("@n", no), ("@f", feeRow), ("@s", surchargeRow)));
            Db.Scalar("INSERT INTO weight_ticket_axel (weight_ticket_sno, axel_no, axel_actual_weight, axel_allowed_weight, overload_weight, fees, surcharge_rate) " +
                "VALUES (@t, '1', 9000, 8000, 1000, 0.50, 10)", ("@t", ticket));
            Db.Scalar("INSERT INTO weight_ticket_surcharge (weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (@t, 25, 2.5, 'GVM')", ("@t", ticket));
            long invoice = Convert.ToInt64(Db.Scalar(
                "INSERT INTO permit_invoice (permit_app_no, permit_fee, surcharge_fee, total_fee, total_fee_local, bot, exchange_date, submit_date, expired_date, control_no, status) " +
                "VALUES (@n, @p, @s, @f, @l, @r, NOW(), NOW(), NOW() + INTERVAL 10 DAY, @c, 'Pending'); SELECT LAST_INSERT_ID();",
                ("@n", no), ("@p", permitFee), ("@s", surcharge), ("@f", permitFee + surcharge), ("@l", (permitFee + surcharge) * Rate), ("@r", Rate), ("@c", control)));
            return (id, no, invoice, control, permitFee + surcharge);
        }

        static async Task<(Browser, string)> Transporter(string company)
        {
            string email = Db.NewTransporter(company);
            Db.Scalar("UPDATE transporter_reg SET contact_per_home = '754000012' WHERE email_id = @e", ("@e", email));   // the phone the payment SMS goes to
            var b = new Browser();
            await b.SignIn(email, "Transport@2024");
            return (b, email);
        }

        static string Shillings(decimal usd) => ((long)(usd * Rate)).ToString("n0", CultureInfo.InvariantCulture);

        [Fact]
        public async Task A_card_payment_the_gateway_approves_marks_the_application_paid_with_its_receipt_mail_and_SMS()
        {
            var (b, email) = await Transporter("Card Haulage");
            var app = Approved(email);
            await MarkPaid(app.Invoice);
            DateTime started = DateTime.Now.AddSeconds(-1);

            await b.Get("Permit/PermitFee1.aspx?pID=" + Id(app.Id));
            Assert.Matches("lbltottzs\">" + (long)(app.Fee * Rate) + "<", b.Html);
            await b.Post("btnPay");

            Assert.Equal("/Permit/PaymentStatus1.aspx", b.Page);
            Assert.Contains("Transaction Successful", b.Html);
            string receipt = Regex.Match(b.Html, "Your Receipt No: (\\d+)").Groups[1].Value;
            Assert.NotEmpty(receipt);
            Assert.Contains("Your payment has successfully completed", b.Html);
            Assert.Equal("Fee Paid", Db.Scalar("SELECT status FROM permit_apply WHERE application_no = @a", ("@a", app.Id)));
            Assert.Equal("Passed", Db.Scalar("SELECT status FROM payment_table WHERE application_no = @n AND receipt_no = @r", ("@n", app.No), ("@r", receipt)));
            Assert.Equal(app.Invoice, Convert.ToInt64(Db.Scalar("SELECT invoice_no FROM permit_details WHERE application_no = @n AND receipt_no = @r", ("@n", app.No), ("@r", receipt))));
            Assert.Equal("DSE", Db.Scalar("SELECT status FROM application_status WHERE application_no = @a", ("@a", app.Id)));

            // the receipt goes by mail, the DSE and the transporter are told by SMS
            string mail = Since(MailDir, started).Single(m => m.Contains("Subject: Application No : " + app.No));
            Assert.Contains("To: " + email, mail);
            Assert.Contains("filename=" + app.No + ".pdf", mail);
            var sms = Since(SmsDir, started).Where(m => m.Contains(app.No)).ToList();
            Assert.Contains(sms, m => m.Contains("To: 255700001100") && m.Contains("waiting on your desk"));
            Assert.Contains(sms, m => m.Contains("To: +255754000012") && m.Contains("your permit will be issued shortly"));

            // a reload of the gateway's return address records nothing again
            await b.Get("Permit/PermitFeeReturn1.aspx?pID=" + Id(app.Id) + "&vpc_Amount=" + (long)(app.Fee * Rate) + "00&vpc_Card=VC&vpc_Message=Approved&vpc_ReceiptNo=" + receipt +
                "&vpc_TransactionNo=" + receipt + "&vpc_TxnResponseCode=0");
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM payment_table WHERE application_no = @n AND status = 'Passed'", ("@n", app.No))));
            Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_details WHERE application_no = @n", ("@n", app.No))));

            // a paid application is not offered for payment again
            await b.Get("Permit/PayOptions.aspx?pID=" + Id(app.Id));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
        }

        [Fact]
        public async Task A_card_payment_the_gateway_declines_leaves_the_application_unpaid()
        {
            var (b, email) = await Transporter("Declined Haulage");
            var app = Approved(email);

            await b.Get("Permit/PermitFee1.aspx?pID=" + Id(app.Id));
            await b.Post("btnPay");

            Assert.Equal("/Permit/PaymentStatus1.aspx", b.Page);
            Assert.Contains("Bank Declined Transaction", b.Html);
            Assert.DoesNotContain("Your Receipt No", b.Html);
            Assert.DoesNotContain("successfully completed", b.Html);
            Assert.Equal("Approved for Payment", Db.Scalar("SELECT status FROM permit_apply WHERE application_no = @a", ("@a", app.Id)));
            Assert.Equal("Failed", Db.Scalar("SELECT status FROM payment_table WHERE application_no = @n", ("@n", app.No)));
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_details WHERE application_no = @n", ("@n", app.No))));
        }

        [Fact]
        public async Task From_the_application_the_fee_is_paid_by_card_with_its_control_number()
        {
            var (b, email) = await Transporter("Portal Haulage");
            var app = Approved(email);

            await b.Get("Permit/ViewPermit.aspx?pID=" + Id(app.Id));
            Assert.Contains("PayOptions.aspx?pID=" + Id(app.Id), b.Html);
            await b.Get("Permit/PayOptions.aspx?pID=" + Id(app.Id));
            await b.Post("lnkCC");
            Assert.Equal("/Permit/PermitFee.aspx", b.Page);
            Assert.Contains(app.Control, b.Html);
            Assert.Contains((long)(app.Fee * Rate) + "</span> TZS", b.Html);

            await b.Post("btnPay");                                    // not paid at the gateway: declined
            Assert.Equal("/Permit/PaymentStatus.aspx", b.Page);
            Assert.Contains("Declined", b.Html);
            Assert.DoesNotContain("successfully completed", b.Html);

            await MarkPaid(app.Control);
            await b.Get("Permit/PermitFee.aspx?pID=" + Id(app.Id));
            await b.Post("lnkSwahili");                                // the fee screen in Swahili
            Assert.Contains("Ada ya Kibali", b.Html);
            await b.Post("btnPay");
            Assert.Contains("Approved", b.Html);
            Assert.Contains("Your payment has successfully completed", b.Html);
            Assert.Equal("Declined,Approved", Db.Scalar("SELECT GROUP_CONCAT(status ORDER BY payment_sno) FROM payment_service WHERE control_num = @c", ("@c", app.Control)));
        }

        [Fact]
        public async Task Another_transporters_fee_pages_send_him_to_his_dashboard()
        {
            var app = Approved(Db.NewTransporter("Owner Haulage"));
            var (b, _) = await Transporter("Other Haulage");
            foreach (string page in new[] { "PermitFee1", "PermitFee", "PayOptions", "CRDBOptions" })
            {
                await b.Get("Permit/" + page + ".aspx?pID=" + Id(app.Id));
                Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            }
            await b.Get("Permit/PermitFeeReturn1.aspx?pID=" + Id(app.Id) + "&vpc_TxnResponseCode=2");   // the card gateway's return
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM payment_table WHERE application_no = @n", ("@n", app.No))));
            object payment = Db.Scalar("INSERT INTO payment_table (application_no, receipt_no, response_code, status) VALUES (@n, '4711', '0', 'Passed'); SELECT LAST_INSERT_ID()", ("@n", app.No));
            await b.Get("Permit/PaymentStatus1.aspx?pno=" + Id(payment));
            Assert.Equal("/Permit/Dashboard.aspx", b.Page);
        }

        [Fact]
        public async Task An_application_whose_fee_an_earlier_permit_paid_gets_its_new_permit_without_paying()
        {
            var (b, email) = await Transporter("Reissue Haulage");
            var app = Approved(email);
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, permit_fee, surcharge_fee, status) " +
                "SELECT COALESCE(MAX(permit_no), 1000) + 1, @n, NOW(), 'x', @f, @f, 'Issued' FROM permit_details", ("@n", app.No), ("@f", app.Fee));

            Assert.True((await b.Get("Permit/PermitFee1.aspx?pID=" + Id(app.Id))).IsSuccessStatusCode);
            Assert.Equal("Issued Permit", Db.Scalar("SELECT status FROM permit_apply WHERE application_no = @a", ("@a", app.Id)));
            Assert.Equal(2L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM permit_details WHERE application_no = @n", ("@n", app.No))));
        }

        [Fact]
        public async Task The_bank_option_shows_its_instructions_and_the_fee_in_shillings_at_the_central_bank_rate()
        {
            var (b, email) = await Transporter("Bank Haulage");
            var app = Approved(email);
            // a permit paid for another application does not lessen this one's fee
            Db.Scalar("INSERT INTO permit_details (permit_no, application_no, permit_date, invoice_no, permit_fee, surcharge_fee, receipt_no) VALUES (0, @n, NOW() - INTERVAL 400 DAY, 0, 150, 25, 1)",
                ("@n", "OTHER-" + app.No));
            try
            {
                await b.Get("Permit/PayOptions.aspx?pID=" + Id(app.Id));
                await b.Post("lnkCRDB");
                Assert.Equal("/Permit/CRDBOptions.aspx", b.Page);
                Assert.Contains("At any CRDB Bank branch", b.Html);
                Assert.Matches("lblinv1\">" + app.Invoice + "<", b.Html);
                Assert.Matches("lblbFee\">" + Shillings(app.Fee) + "<", b.Html);
                Assert.Contains("2,505.00 TZS as on", b.Html);
                Assert.DoesNotContain("SimBanking menu", b.Html);

                await b.Post("lnkFahari");
                Assert.Matches("lblFFee\">" + Shillings(app.Fee) + "<", b.Html);
                Assert.DoesNotContain("At any CRDB Bank branch", b.Html);
                await b.Post("lnkSIM");
                Assert.Contains("SimBanking menu", b.Html);
                Assert.Matches("lblinv\">" + app.Invoice + "<", b.Html);
            }
            finally
            {
                Db.Scalar("DELETE FROM permit_details WHERE application_no = @n", ("@n", "OTHER-" + app.No));   // a permit number 0 the police check would find
            }
        }

        [Fact]
        public async Task The_rates_page_stores_the_central_bank_rates_of_the_day()
        {
            Db.Scalar("DELETE FROM dollar_conversion WHERE exchange_date = CURDATE()");
            await new Browser().Get("BOT.aspx");
            Assert.Equal("250500.00", Db.Scalar("SELECT spot_selling FROM dollar_conversion WHERE exchange_date = CURDATE()"));
        }

        [Fact]
        public async Task The_card_test_page_sends_its_order_through_the_payment_server_back_to_the_return_page()
        {
            var b = new Browser();
            await b.Get("CreditCard/Home.aspx");
            await b.Post(null, ("vpc_OrderInfo", "TEST-" + Guid.NewGuid().ToString("N").Substring(0, 8)), ("vpc_Amount", "100000"));
            Assert.Equal("/CreditCard/Return.aspx", b.Page);
            Assert.Contains("Back from the payment server.", b.Html);
        }
    }
}
