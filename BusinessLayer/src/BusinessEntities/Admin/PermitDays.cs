using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The number of days a permit is valid (table permit_days).</summary>
    public class PermitDays
    {
        public long SNO { get; set; }
        public int Valid_Days { get; set; }
        public long AuditBy { get; set; }

        public void AddDays(PermitDays x)
        {
            DBHelper.Execute("INSERT INTO permit_days (valid_days, audit_by, audit_date) VALUES (@valid_days, @audit_by, NOW())", "@valid_days", x.Valid_Days, "@audit_by", x.AuditBy);
        }

        public void UpdateDays(PermitDays x)
        {
            DBHelper.Execute("UPDATE permit_days SET valid_days = @valid_days, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@valid_days", x.Valid_Days, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateDayHist(PermitDays x)
        {
            DBHelper.Execute("UPDATE permit_days SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteDays(long id)
        {
            DBHelper.Execute("DELETE FROM permit_days WHERE sno = @key", "@key", id);
        }

        public PermitDays EditDays(long id)
        {
            return DBHelper.One<PermitDays>("SELECT t.sno AS `SNO`, t.valid_days AS `Valid_Days` FROM permit_days t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetDays()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.valid_days AS `Valid_Days` FROM permit_days t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetDays_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.valid_days AS `Valid_Days`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_days_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetDays_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.valid_days AS `Valid_Days`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_days_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public PermitDays GetVDays()
        {
            return DBHelper.One<PermitDays>("SELECT t.sno AS `SNO`, t.valid_days AS `Valid_Days` FROM permit_days t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
