using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A load type (table load_types).</summary>
    public class Load
    {
        public long SNO { get; set; }
        public string Load_Name { get; set; }

        public void AddLoad(Load x)
        {
            // No duplicate check here; ValidateLoad tells whether the name is taken.
            DBHelper.Execute("INSERT INTO load_types (load_name) VALUES (@load_name)", "@load_name", x.Load_Name);
        }

        public void UpdateLoad(Load x)
        {
            DBHelper.Execute("UPDATE load_types SET load_name = @load_name WHERE sno = @key", "@load_name", x.Load_Name, "@key", x.SNO);
        }

        public void DeleteLoad(long id)
        {
            DBHelper.Execute("DELETE FROM load_types WHERE sno = @key", "@key", id);
        }

        public Load EditLoad(int id)
        {
            return DBHelper.One<Load>("SELECT t.sno AS `SNO`, t.load_name AS `Load_Name` FROM load_types t WHERE t.sno = @key", "@key", id);
        }

        public List<Load> GetLoads()
        {
            return DBHelper.ListOrEmpty<Load>("SELECT t.sno AS `SNO`, t.load_name AS `Load_Name` FROM load_types t WHERE 1 = 1 ORDER BY t.sno");
        }

        public bool ValidateLoad(string loadName)
        {
            // True when a load type of exactly this name exists.
            return DBHelper.Exists("SELECT t.sno FROM load_types t WHERE t.load_name = @v0", "@v0", loadName);
        }
    }
}
