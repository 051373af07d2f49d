using System;
using System.Collections.Generic;
using System.ComponentModel;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A row of the invoices report: an invoice with its payment and permit (the rows Reports.GenerateInvoice selects).</summary>
    public class InvV
    {
        [DisplayName("S.No")]
        public int SNO { get; set; }
        [DisplayName("Application No")]
        public string Application_No { get; set; }
        [DisplayName("Transporter Name")]
        public string Transporter_Name { get; set; }
        [DisplayName("Invoice No")]
        public long Invoice_No { get; set; }
        [DisplayName("Invoice Date")]
        public DateTime Submit_Date { get; set; }
        [DisplayName("Permit Fee")]
        public decimal Permit_Fee { get; set; }
        [DisplayName("Surcharge Fee")]
        public decimal Surcharge_Fee { get; set; }
        [DisplayName("Amount Paid")]
        public decimal Amount { get; set; }
        [DisplayName("Receipt No")]
        public string Receipt_No { get; set; }
        [DisplayName("Payment Date")]
        public DateTime Payment_Date { get; set; }
        [DisplayName("Control No")]
        public string Control_Num { get; set; }
        [DisplayName("Permit No")]
        public long Permit_No { get; set; }
        [DisplayName("Permit Date")]
        public DateTime Permit_Date { get; set; }

        /// <summary>The invoices paid between two dates, of one transporter (0: all), or null when there is none.</summary>
        public List<InvV> GetPaymentDetails(DateTime from, DateTime to, long transporterId)
        {
            // Only payments with status 'Passed' count, and the date range applies to the payment
            // date, with the end day taken whole. An application with several passed payments
            // gives one row per payment and repeats its invoice. Invoice_No is the permit's
            // invoice_no, which matches permit_invoice by sno.
            return DBHelper.List<InvV>("SELECT d.application_no, COALESCE(t.transporter_name, t.contact_person) AS transporter_name, d.invoice_no, i.submit_date, i.permit_fee, i.surcharge_fee, y.amount, "
                + "y.receipt_no, y.payment_date, y.control_num, d.permit_no, d.permit_date FROM permit_details d JOIN permit_apply p ON p.permit_app_no = d.application_no "
                + "JOIN transporter_reg t ON t.transporter_id = p.transporter_id JOIN permit_invoice i ON i.sno = d.invoice_no JOIN payment_table y ON y.application_no = d.application_no AND y.status = 'Passed' "
                + "WHERE y.payment_date >= @f AND y.payment_date < @t AND (@tr = 0 OR p.transporter_id = @tr) ORDER BY d.invoice_no",
                "@f", from.Date, "@t", to.Date.AddDays(1), "@tr", transporterId);
        }
    }
}
