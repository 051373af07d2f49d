using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A module of screens (its Code is the MCode of the access rights) (table modules).</summary>
    public class Modules
    {
        public long Sno { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Module_Status { get; set; }

        public void AddModule(Modules x)
        {
            DBHelper.Execute("INSERT INTO modules (code, name, module_status) VALUES (@code, @name, @module_status)", "@code", x.Code, "@name", x.Name, "@module_status", x.Module_Status);
        }

        public void UpdateModule(Modules x)
        {
            // A null Code keeps the stored code, so the access rights that use it as MCode stay
            // linked; Name and Module_Status are always overwritten.
            DBHelper.Execute("UPDATE modules SET code = COALESCE(@code, code), name = @name, module_status = @module_status WHERE sno = @key", "@code", x.Code, "@name", x.Name, "@module_status", x.Module_Status, "@key", x.Sno);
        }

        public void DeleteModule(long id)
        {
            DBHelper.Execute("DELETE FROM modules WHERE sno = @key", "@key", id);
        }

        public Modules EditModule(int id)
        {
            return DBHelper.One<Modules>("SELECT t.sno AS `Sno`, t.code AS `Code`, t.name AS `Name`, t.module_status AS `Module_Status` FROM modules t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetModules()
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.code AS `Code`, t.name AS `Name`, t.module_status AS `Module_Status` FROM modules t WHERE 1 = 1 ORDER BY t.sno");
        }

        public long GetLastInsertedId()
        {
            // The highest sno in the table, 0 when it is empty.
            return DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM modules");
        }

        public List<Modules> GetModules_Active()
        {
            // Only rows whose status is exactly 'Active', sorted by name rather than sno.
            return DBHelper.ListOrEmpty<Modules>("SELECT t.sno AS Sno, t.code AS Code, t.name AS Name, t.module_status AS Module_Status FROM modules t WHERE t.module_status = 'Active' ORDER BY t.name");
        }
    }
}
