using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The number of days an invoice stays payable (table invoice_days).</summary>
    public class InvoiceDays
    {
        public long SNO { get; set; }
        public int Valid_Days { get; set; }
        public long AuditBy { get; set; }

        public void AddDays(InvoiceDays x)
        {
            DBHelper.Execute("INSERT INTO invoice_days (days, audit_by, audit_date) VALUES (@days, @audit_by, NOW())", "@days", x.Valid_Days, "@audit_by", x.AuditBy);
        }

        public void UpdateDays(InvoiceDays x)
        {
            DBHelper.Execute("UPDATE invoice_days SET days = @days, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@days", x.Valid_Days, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateDayHist(InvoiceDays x)
        {
            DBHelper.Execute("UPDATE invoice_days SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteDays(long id)
        {
            DBHelper.Execute("DELETE FROM invoice_days WHERE sno = @key", "@key", id);
        }

        public InvoiceDays EditDays(long id)
        {
            return DBHelper.One<InvoiceDays>("SELECT t.sno AS `SNO`, t.days AS `Valid_Days` FROM invoice_days t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetDays()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.days AS `Valid_Days` FROM invoice_days t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetDays_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.days AS `Valid_Days`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM invoice_days_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetDays_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.days AS `Valid_Days`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM invoice_days_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public InvoiceDays GetVDays()
        {
            return DBHelper.One<InvoiceDays>("SELECT t.sno AS `SNO`, t.days AS `Valid_Days` FROM invoice_days t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
