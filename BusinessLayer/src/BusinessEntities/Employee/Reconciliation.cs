using System;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>The payment gateway's reconciliation lines of a day (table reconciliation).</summary>
    public class Reconciliation
    {
        /// <summary>The reconciliation lines received, latest day first.</summary>
        public DataTable GetRecon_Inbox()
        {
            return DBHelper.Table("SELECT sno AS SNO, recon_date AS Recon_Date, bill_id AS Bill_Id, control_no AS Control_No, receipt_no AS Receipt_No, payer_name AS Payer_Name, amount AS Amount, "
                + "paid_date AS Paid_Date FROM reconciliation ORDER BY recon_date DESC, sno");
        }

        /// <summary>Removes the lines of a day before they are asked for again.</summary>
        public void DeleteReconcDetails(DateTime day)
        {
            DBHelper.Execute("DELETE FROM reconciliation WHERE recon_date = @d", "@d", day.Date);
        }

        /// <summary>Stores a line of a day's reconciliation that the payment gateway sent: a bill paid that day.</summary>
        public void AddReconcDetails(string billId, string controlNo, string receiptNo, string payerName, decimal amount, DateTime paidDate)
        {
            DBHelper.Execute("INSERT INTO reconciliation (recon_date, bill_id, control_no, receipt_no, payer_name, amount, paid_date) VALUES (@d, @b, @c, @r, @p, @a, @t)",
                "@d", paidDate.Date, "@b", billId, "@c", controlNo, "@r", receiptNo, "@p", payerName, "@a", amount, "@t", paidDate);
        }
    }
}
