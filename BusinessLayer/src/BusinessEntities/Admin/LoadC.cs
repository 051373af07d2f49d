using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A cargo load class (table load_classes).</summary>
    public class LoadC
    {
        public long SNO { get; set; }
        public string LoadC_Name { get; set; }

        public void AddLoadC(LoadC x)
        {
            // AddLoadC does not check for a duplicate name; ValidateLoadC does and has to be asked
            // first.
            DBHelper.Execute("INSERT INTO load_classes (loadc_name) VALUES (@loadc_name)", "@loadc_name", x.LoadC_Name);
        }

        public void UpdateLoadC(LoadC x)
        {
            // Keyed on SNO; renaming to a name already in use is not checked.
            DBHelper.Execute("UPDATE load_classes SET loadc_name = @loadc_name WHERE sno = @key", "@loadc_name", x.LoadC_Name, "@key", x.SNO);
        }

        public void DeleteLoadC(long id)
        {
            DBHelper.Execute("DELETE FROM load_classes WHERE sno = @key", "@key", id);
        }

        public LoadC EditLoadC(int id)
        {
            return DBHelper.One<LoadC>("SELECT t.sno AS `SNO`, t.loadc_name AS `LoadC_Name` FROM load_classes t WHERE t.sno = @key", "@key", id);
        }

        public List<LoadC> GetLoadCs()
        {
            return DBHelper.ListOrEmpty<LoadC>("SELECT t.sno AS `SNO`, t.loadc_name AS `LoadC_Name` FROM load_classes t WHERE 1 = 1 ORDER BY t.sno");
        }

        public bool ValidateLoadC(string loadClassName)
        {
            // True when a class of exactly this name exists.
            return DBHelper.Exists("SELECT t.sno FROM load_classes t WHERE t.loadc_name = @v0", "@v0", loadClassName);
        }
    }
}
