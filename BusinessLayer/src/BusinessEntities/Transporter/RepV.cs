using System;
using System.Collections.Generic;
using System.ComponentModel;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A row of the payments report: a passed payment with its invoice (the rows Reports.DailyPayment selects).</summary>
    public class RepV
    {
        [DisplayName("S.No")]
        public int SNO { get; set; }
        [DisplayName("Application No")]
        public string Application_No { get; set; }
        [DisplayName("Application Date")]
        public DateTime Posted_Date { get; set; }
        [DisplayName("Transporter Name")]
        public string Transporter_Name { get; set; }
        [DisplayName("Invoice Date")]
        public DateTime Submit_Date { get; set; }
        [DisplayName("Permit Fee")]
        public decimal Permit_Fee { get; set; }
        [DisplayName("Surcharge Fee")]
        public decimal Surcharge_Fee { get; set; }
        [DisplayName("Total Fee")]
        public decimal Total_Fee { get; set; }
        [DisplayName("Amount Paid")]
        public decimal Amount { get; set; }
        [DisplayName("Payment Date")]
        public DateTime Payment_Date { get; set; }
        [DisplayName("Receipt No")]
        public string Receipt_No { get; set; }
        [DisplayName("Control No")]
        public string Control_Num { get; set; }

        /// <summary>The passed payments between two dates, of one transporter (0: all), or null when there is none.</summary>
        public List<RepV> GetPaymentDetails(DateTime from, DateTime to, long transporterId)
        {
            // Inner joins leave out a payment with no application, transporter or invoice row, and
            // two invoices for one application repeat the payment. SNO is not selected and stays
            // 0. The dates work as in GetAllRegDetails_Audit_Date. Null when no rows.
            return DBHelper.List<RepV>("SELECT y.application_no, p.posted_date, COALESCE(t.transporter_name, t.contact_person) AS transporter_name, i.submit_date, i.permit_fee, i.surcharge_fee, i.total_fee, "
                + "y.amount, y.payment_date, y.receipt_no, y.control_num FROM payment_table y JOIN permit_apply p ON p.permit_app_no = y.application_no JOIN transporter_reg t ON t.transporter_id = p.transporter_id "
                + "JOIN permit_invoice i ON i.permit_app_no = y.application_no WHERE y.status = 'Passed' AND y.payment_date >= @f AND y.payment_date < @t AND (@tr = 0 OR p.transporter_id = @tr) ORDER BY y.payment_date",
                "@f", from.Date, "@t", to.Date.AddDays(1), "@tr", transporterId);
        }
    }
}
