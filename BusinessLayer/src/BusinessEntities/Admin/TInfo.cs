using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A dimension of an application's vehicle (Type: length, width, height, weight ...) laden, unladen and of the load (table tinfo).</summary>
    public class TInfo
    {
        public string Application_No { get; set; }
        public string Type { get; set; }
        public string Laden { get; set; }
        public string Unladen { get; set; }
        public string Load { get; set; }
        public long AuditBy { get; set; }

        public void AddVehicle(TInfo t)
        {
            DBHelper.Execute("INSERT INTO tinfo (application_no, type, laden, unladen, `load`, audit_by) VALUES (@a, @t, @l, @u, @o, @b)",
                "@a", t.Application_No, "@t", t.Type, "@l", t.Laden, "@u", t.Unladen, "@o", t.Load, "@b", t.AuditBy);
        }

        public void DeleteVehicle(string applicationNo)
        {
            DBHelper.Execute("DELETE FROM tinfo WHERE application_no = @a", "@a", applicationNo);
        }

        /// <summary>An application's dimensions in the order they were entered (the pages read them by position), or null when it has none.</summary>
        public List<TInfo> GetVehicleName(string applicationNo)
        {
            return DBHelper.List<TInfo>("SELECT application_no, type, laden, unladen, `load` FROM tinfo WHERE application_no = @a ORDER BY sno", "@a", applicationNo);
        }
    }
}
