using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A role (table roles).</summary>
    public class Roles
    {
        public int Sno { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
        public string Admin1 { get; set; }
        public string Role_Status { get; set; }

        public void AddRole(Roles x)
        {
            // Desc is stored in column descr.
            DBHelper.Execute("INSERT INTO roles (code, descr, admin1, role_status) VALUES (@code, @descr, @admin1, @role_status)", "@code", x.Code, "@descr", x.Desc, "@admin1", x.Admin1, "@role_status", x.Role_Status);
        }

        public void UpdateRole(Roles x)
        {
            // COALESCE keeps the stored code, descr and admin1 when null is passed, so a partial
            // object updates only its set fields. role_status is always overwritten, null
            // included.
            DBHelper.Execute("UPDATE roles SET code = COALESCE(@code, code), descr = COALESCE(@descr, descr), admin1 = COALESCE(@admin1, admin1), role_status = @role_status WHERE sno = @key", "@code", x.Code, "@descr", x.Desc, "@admin1", x.Admin1, "@role_status", x.Role_Status, "@key", x.Sno);
        }

        public Roles EditRole(int id)
        {
            return DBHelper.One<Roles>("SELECT t.sno AS `Sno`, t.code AS `Code`, t.descr AS `Desc`, t.admin1 AS `Admin1`, t.role_status AS `Role_Status` FROM roles t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetRoles()
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.code AS `Code`, t.descr AS `Desc`, t.admin1 AS `Admin1`, t.role_status AS `Role_Status` FROM roles t WHERE 1 = 1 ORDER BY t.sno");
        }

        public long GetLastInsertedId()
        {
            // The highest sno in the table, or 0 when the table is empty.
            return DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM roles");
        }
    }
}
