using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The surcharge rate on permit fees (table surcharge).</summary>
    public class Surcharge
    {
        public long Sno { get; set; }
        public long S_Surcharge { get; set; }
        public long AuditBy { get; set; }

        public void AddSurcharge(Surcharge x)
        {
            DBHelper.Execute("INSERT INTO surcharge (s_surcharge, audit_by, audit_date) VALUES (@s_surcharge, @audit_by, NOW())", "@s_surcharge", x.S_Surcharge, "@audit_by", x.AuditBy);
        }

        public void UpdateSurcharge(Surcharge x)
        {
            DBHelper.Execute("UPDATE surcharge SET s_surcharge = @s_surcharge, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@s_surcharge", x.S_Surcharge, "@audit_by", x.AuditBy, "@key", x.Sno);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateSurHist(Surcharge x)
        {
            DBHelper.Execute("UPDATE surcharge SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.Sno);
        }

        public void DeleteSurcharge(long id)
        {
            DBHelper.Execute("DELETE FROM surcharge WHERE sno = @key", "@key", id);
        }

        public Surcharge EditSurcharge(long id)
        {
            return DBHelper.One<Surcharge>("SELECT t.sno AS `Sno`, t.s_surcharge AS `S_Surcharge` FROM surcharge t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetSurcharges()
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.s_surcharge AS `S_Surcharge` FROM surcharge t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetSurcharges_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.status_flag AS Status_Flag, t.s_surcharge AS `S_Surcharge`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM surcharge_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetSurcharges_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.status_flag AS Status_Flag, t.s_surcharge AS `S_Surcharge`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM surcharge_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public Surcharge getSurcharge()
        {
            return DBHelper.One<Surcharge>("SELECT t.sno AS `Sno`, t.s_surcharge AS `S_Surcharge` FROM surcharge t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
