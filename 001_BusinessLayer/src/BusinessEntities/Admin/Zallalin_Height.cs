using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The TANESCO height limit as the administrator's height screens name it (table tanesco_height, as Tanesco_Height).</summary>
    public class Zallalin_Height
    {
        public int SNO { get; set; }
        public decimal Height { get; set; }
        public long AuditBy { get; set; }

        public void AddHeight(Zallalin_Height x)
        {
            DBHelper.Execute("INSERT INTO tanesco_height (height, audit_by, audit_date) VALUES (@height, @audit_by, NOW())", "@height", x.Height, "@audit_by", x.AuditBy);
        }

        public void UpdateHeight(Zallalin_Height x)
        {
            DBHelper.Execute("UPDATE tanesco_height SET height = @height, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@height", x.Height, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateHeiHist(Zallalin_Height x)
        {
            DBHelper.Execute("UPDATE tanesco_height SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteHeight(long id)
        {
            DBHelper.Execute("DELETE FROM tanesco_height WHERE sno = @key", "@key", id);
        }

        public Zallalin_Height EditHeight(long id)
        {
            return DBHelper.One<Zallalin_Height>("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetHeights()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.height AS `Height` FROM tanesco_height t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        public bool ValidateHeight(decimal value)
        {
            return DBHelper.Exists("SELECT t.sno FROM tanesco_height t WHERE t.height = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", value);
        }
    }
}
