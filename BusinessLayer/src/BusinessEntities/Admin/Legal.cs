using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The legal dimension limits of a vehicle type (VNO) (table legal_limits).</summary>
    public class Legal
    {
        public long SNO { get; set; }
        public long VNO { get; set; }
        public string VName { get; set; }
        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }
        /// <summary>
        /// Weight takes whole numbers, while the three dimensions take decimals.
        /// </summary>
        public long Weight { get; set; }
        public long AuditBy { get; set; }

        public void AddLegal(Legal x)
        {
            // audit_date comes from the database clock, not from the caller.
            DBHelper.Execute("INSERT INTO legal_limits (vno, vname, length, width, height, weight, audit_by, audit_date) VALUES (@vno, @vname, @length, @width, @height, @weight, @audit_by, NOW())", "@vno", x.VNO, "@vname", x.VName, "@length", x.Length, "@width", x.Width, "@height", x.Height, "@weight", x.Weight, "@audit_by", x.AuditBy);
        }

        public void UpdateLegal(Legal x)
        {
            // Matches on SNO, so VNO may be moved to another vehicle type here; AuditBy is written
            // as it stands.
            DBHelper.Execute("UPDATE legal_limits SET vno = @vno, vname = @vname, length = @length, width = @width, height = @height, weight = @weight, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@vno", x.VNO, "@vname", x.VName, "@length", x.Length, "@width", x.Width, "@height", x.Height, "@weight", x.Weight, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteLegal(long id)
        {
            DBHelper.Execute("DELETE FROM legal_limits WHERE sno = @key", "@key", id);
        }

        public Legal EditLegal(long id)
        {
            // audit_by is not selected, so AuditBy comes back 0; set it before passing the object
            // to UpdateLegal.
            return DBHelper.One<Legal>("SELECT t.sno AS `SNO`, t.vno AS `VNO`, t.vname AS `VName`, t.length AS `Length`, t.width AS `Width`, t.height AS `Height`, t.weight AS `Weight` FROM legal_limits t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetLegals()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.vno AS `VNO`, t.vname AS `VName`, t.length AS `Length`, t.width AS `Width`, t.height AS `Height`, t.weight AS `Weight` FROM legal_limits t WHERE 1 = 1 ORDER BY t.sno");
        }

        public bool ValidateLegal(long vno)
        {
            // True when the vehicle type already has limits; AddLegal does not check this itself.
            return DBHelper.Exists("SELECT t.sno FROM legal_limits t WHERE t.vno = @v0", "@v0", vno);
        }

        /// <summary>The legal limits of a vehicle type, or null.</summary>
        public Legal GLegal(long vno)
        {
            return DBHelper.One<Legal>("SELECT t.sno AS SNO, t.vno AS VNO, t.vname AS VName, t.length AS Length, t.width AS Width, t.height AS Height, t.weight AS Weight FROM legal_limits t WHERE t.vno = @v", "@v", vno);
        }
    }
}
