using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The terms of use text shown to transporters (table terms_of_use).</summary>
    public class T_Use
    {
        public long SNO { get; set; }
        public string E_Text { get; set; }
        public long AuditBy { get; set; }

        public void AddTerm(T_Use x)
        {
            DBHelper.Execute("INSERT INTO terms_of_use (e_text, audit_by, audit_date) VALUES (@e_text, @audit_by, NOW())", "@e_text", x.E_Text, "@audit_by", x.AuditBy);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateTermHist(T_Use x)
        {
            DBHelper.Execute("UPDATE terms_of_use SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteTerm(long id)
        {
            DBHelper.Execute("DELETE FROM terms_of_use WHERE sno = @key", "@key", id);
        }

        public T_Use EditTerm(long id)
        {
            return DBHelper.One<T_Use>("SELECT t.sno AS `SNO`, t.e_text AS `E_Text` FROM terms_of_use t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetTerms()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.e_text AS `E_Text` FROM terms_of_use t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetTerms_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.e_text AS `E_Text`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM terms_of_use_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetTerms_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.e_text AS `E_Text`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM terms_of_use_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public T_Use getTerm()
        {
            return DBHelper.One<T_Use>("SELECT t.sno AS `SNO`, t.e_text AS `E_Text` FROM terms_of_use t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
