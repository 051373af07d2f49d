using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The fee reports of the admin's report pages: invoices by day of a month, by month of a year, and today's figures.</summary>
    public class Reports_Daily_Monthly
    {
        public DateTime Application_Submit_Date { get; set; }
        public decimal Permit_Fee { get; set; }
        public decimal Surcharge_Fee { get; set; }
        public decimal HTotal { get; set; }

        const string Fees = "SUM(i.permit_fee) AS Permit_Fee, SUM(i.surcharge_fee) AS Surcharge_Fee, SUM(i.total_fee) AS HTotal FROM permit_invoice i ";

        /// <summary>The invoice totals of each day of a month of this year.</summary>
        public DataTable DailyReport(int month)
        {
            return DBHelper.Table("SELECT DATE(i.submit_date) AS Application_Submit_Date, " + Fees + "WHERE MONTH(i.submit_date) = @m AND YEAR(i.submit_date) = YEAR(NOW()) GROUP BY DATE(i.submit_date) ORDER BY 1", "@m", month);
        }

        /// <summary>The invoice totals of each month of a year, or null when there is none.</summary>
        public List<Reports_Daily_Monthly> MonthlyReport(int year)
        {
            return DBHelper.List<Reports_Daily_Monthly>("SELECT MIN(DATE(i.submit_date)) AS Application_Submit_Date, " + Fees + "WHERE YEAR(i.submit_date) = @y GROUP BY MONTH(i.submit_date) ORDER BY 1", "@y", year);
        }

        /// <summary>Every invoice.</summary>
        public DataTable Invoice()
        {
            return DBHelper.Table("SELECT i.permit_app_no AS Permit_Application_No, i.submit_date AS Application_Submit_Date, i.permit_fee AS Permit_Fee, i.surcharge_fee AS Surcharge_Fee, i.total_fee AS HTotal, "
                + "i.control_no AS Control_No, i.status AS Status FROM permit_invoice i ORDER BY i.submit_date DESC");
        }

        /// <summary>Today's applications with their invoices.</summary>
        public DataTable DailyTranscationReport()
        {
            return DBHelper.Table("SELECT p.permit_app_no AS Permit_Application_No, p.posted_date AS Application_Submit_Date, COALESCE(i.permit_fee, 0) AS Permit_Fee, COALESCE(i.surcharge_fee, 0) AS Surcharge_Fee, "
                + "p.status AS Status FROM permit_apply p LEFT JOIN permit_invoice i ON i.permit_app_no = p.permit_app_no WHERE DATE(p.posted_date) = CURDATE() ORDER BY p.posted_date");
        }

        /// <summary>The permits issued (abnormal loads).</summary>
        public DataTable AbnormalReport()
        {
            return DBHelper.Table("SELECT d.permit_no AS Permit_No, d.application_no AS Permit_Application_No, d.permit_date AS Permit_Date, d.transporter_name AS Transporter_Name, p.route_from AS Route_From, "
                + "p.route_to AS Route_To, p.total_weight AS Total_Weight FROM permit_details d LEFT JOIN permit_apply p ON p.permit_app_no = d.application_no ORDER BY d.permit_date DESC");
        }

        /// <summary>Today's passed payments.</summary>
        public DataTable DReport()
        {
            return DBHelper.Table("SELECT y.application_no AS Permit_Application_No, y.payment_date AS Payment_Date, y.amount AS Amount, y.receipt_no AS Receipt_No, y.control_num AS Control_Num "
                + "FROM payment_table y WHERE y.status = 'Passed' AND DATE(y.payment_date) = CURDATE() ORDER BY y.payment_date");
        }
    }
}
