using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>An activity (screen) of a module (table activities).</summary>
    public class Activities
    {
        public long Sno { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
        public long MSno { get; set; }
        public string MName { get; set; }
        public string Activity_Status { get; set; }

        public void AddActivity(Activities x)
        {
            DBHelper.Execute("INSERT INTO activities (code, descr, msno, mname, activity_status) VALUES (@code, @descr, @msno, @mname, @activity_status)", "@code", x.Code, "@descr", x.Desc, "@msno", x.MSno, "@mname", x.MName, "@activity_status", x.Activity_Status);
        }

        public void UpdateActivity(Activities x)
        {
            // A null Code or an MSno of 0 keeps the stored value. For example, MSno 0 leaves msno
            // 3 as 3. Descr, MName and Activity_Status are always overwritten, even with null.
            DBHelper.Execute("UPDATE activities SET code = COALESCE(@code, code), descr = @descr, msno = COALESCE(NULLIF(@msno, 0), msno), mname = @mname, activity_status = @activity_status WHERE sno = @key", "@code", x.Code, "@descr", x.Desc, "@msno", x.MSno, "@mname", x.MName, "@activity_status", x.Activity_Status, "@key", x.Sno);
        }

        public void DeleteActivity(long id)
        {
            DBHelper.Execute("DELETE FROM activities WHERE sno = @key", "@key", id);
        }

        public Activities EditActivity(int id)
        {
            return DBHelper.One<Activities>("SELECT t.sno AS `Sno`, t.code AS `Code`, t.descr AS `Desc`, t.msno AS `MSno`, t.mname AS `MName`, t.activity_status AS `Activity_Status` FROM activities t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetActivities()
        {
            // The query has no filter and orders rows by sno.
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.code AS `Code`, t.descr AS `Desc`, t.msno AS `MSno`, t.mname AS `MName`, t.activity_status AS `Activity_Status` FROM activities t WHERE 1 = 1 ORDER BY t.sno");
        }

        public long GetLastInsertedId()
        {
            // This returns the highest sno, or 0 when the table is empty.
            return DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM activities");
        }

        public bool ValidateMdoule(string moduleName, string activityName)
        {
            // The match is on the module name and the activity's description (descr), not on its
            // code.
            return DBHelper.Exists("SELECT t.sno FROM activities t WHERE t.mname = @v0 AND t.descr = @v1", "@v0", moduleName, "@v1", activityName);
        }
    }
}
