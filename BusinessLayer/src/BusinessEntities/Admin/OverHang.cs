using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The permitted overhang of a load (table overhang).</summary>
    public class OverHang
    {
        public long SNO { get; set; }
        public string Left { get; set; }
        public string Right { get; set; }
        public string Wall { get; set; }
        public long AuditBy { get; set; }

        public void AddDept(OverHang x)
        {
            // left and right are reserved words in MySQL, hence the left_hang and right_hang
            // column names.
            DBHelper.Execute("INSERT INTO overhang (left_hang, right_hang, wall, audit_by, audit_date) VALUES (@left_hang, @right_hang, @wall, @audit_by, NOW())", "@left_hang", x.Left, "@right_hang", x.Right, "@wall", x.Wall, "@audit_by", x.AuditBy);
        }

        public void UpdateOverHang(OverHang x)
        {
            DBHelper.Execute("UPDATE overhang SET left_hang = @left_hang, right_hang = @right_hang, wall = @wall, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@left_hang", x.Left, "@right_hang", x.Right, "@wall", x.Wall, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteOverHang(long id)
        {
            DBHelper.Execute("DELETE FROM overhang WHERE sno = @key", "@key", id);
        }

        public OverHang EditOverHang(long id)
        {
            // The aliases `Left` and `Right` have to stay backticked for the same reason.
            return DBHelper.One<OverHang>("SELECT t.sno AS `SNO`, t.left_hang AS `Left`, t.right_hang AS `Right`, t.wall AS `Wall` FROM overhang t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetOverHangs()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.left_hang AS `Left`, t.right_hang AS `Right`, t.wall AS `Wall` FROM overhang t WHERE 1 = 1 ORDER BY t.sno");
        }

        public bool ValidateOverHang(string rightHang)
        {
            // Only right_hang is compared; a row with the same right overhang but a different left
            // or wall still counts as a match.
            return DBHelper.Exists("SELECT t.sno FROM overhang t WHERE t.right_hang = @v0", "@v0", rightHang);
        }

        /// <summary>The permitted overhang in force as text ("left/right/wall"), or an empty text.</summary>
        public string GOverHang()
        {
            // Only the row with the highest sno counts; older rows are ignored.
            OverHang o = DBHelper.One<OverHang>("SELECT t.sno AS SNO, t.left_hang AS `Left`, t.right_hang AS `Right`, t.wall AS Wall FROM overhang t ORDER BY t.sno DESC LIMIT 1");
            // Null parts join as empty text: Left "1", Right null and Wall "3" give "1//3".
            return o == null ? string.Empty : o.Left + "/" + o.Right + "/" + o.Wall;
        }
    }
}
