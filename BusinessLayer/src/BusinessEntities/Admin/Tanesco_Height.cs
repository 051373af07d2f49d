using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The load height above which the power company must be asked (table tanesco_height).</summary>
    public class Tanesco_Height
    {
        public int SNO { get; set; }
        public decimal Height { get; set; }
        public long AuditBy { get; set; }

        public void AddHeight(Tanesco_Height x)
        {
            DBHelper.Execute("INSERT INTO tanesco_height (height, audit_by, audit_date) VALUES (@height, @audit_by, NOW())", "@height", x.Height, "@audit_by", x.AuditBy);
        }

        public void UpdateHeight(Tanesco_Height x)
        {
            DBHelper.Execute("UPDATE tanesco_height SET height = @height, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@height", x.Height, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateHeiHist(Tanesco_Height x)
        {
            DBHelper.Execute("UPDATE tanesco_height SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteHeight(long id)
        {
            DBHelper.Execute("DELETE FROM tanesco_height WHERE sno = @key", "@key", id);
        }

        public Tanesco_Height EditHeight(long id)
        {
            return DBHelper.One<Tanesco_Height>("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetHeights()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetHeights_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.height AS `Height`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM tanesco_height_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetHeights_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.height AS `Height`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM tanesco_height_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public Tanesco_Height GetVHeight()
        {
            return DBHelper.One<Tanesco_Height>("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }

        public bool ValidateHeight(decimal height)
        {
            return DBHelper.Exists("SELECT t.sno FROM tanesco_height t WHERE t.height = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", height);
        }
    }
}
