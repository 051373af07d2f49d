using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>An axle group (table axle_groups).</summary>
    public class Groups
    {
        public long SNO { get; set; }
        public string Group_Name { get; set; }
        public string Desc { get; set; }

        public void AddGrade(Groups x)
        {
            DBHelper.Execute("INSERT INTO axle_groups (group_name, descr) VALUES (@group_name, @descr)", "@group_name", x.Group_Name, "@descr", x.Desc);
        }

        public void UpdateGroups(Groups x)
        {
            // A null Group_Name keeps the stored name, but a null Desc clears descr.
            DBHelper.Execute("UPDATE axle_groups SET group_name = COALESCE(@group_name, group_name), descr = @descr WHERE sno = @key", "@group_name", x.Group_Name, "@descr", x.Desc, "@key", x.SNO);
        }

        public void DeleteGroups(long id)
        {
            DBHelper.Execute("DELETE FROM axle_groups WHERE sno = @key", "@key", id);
        }

        public Groups EditGroups(long id)
        {
            // DESC is a reserved word in SQL, so the alias `Desc` needs its backticks.
            return DBHelper.One<Groups>("SELECT t.sno AS `SNO`, t.group_name AS `Group_Name`, t.descr AS `Desc` FROM axle_groups t WHERE t.sno = @key", "@key", id);
        }

        public List<Groups> GetGroups()
        {
            // WHERE 1 = 1 filters nothing: all rows come back, in sno order.
            return DBHelper.ListOrEmpty<Groups>("SELECT t.sno AS `SNO`, t.group_name AS `Group_Name`, t.descr AS `Desc` FROM axle_groups t WHERE 1 = 1 ORDER BY t.sno");
        }

        public bool ValidateGroup(string groupName)
        {
            // Exact match against every row; nothing is skipped as history here.
            return DBHelper.Exists("SELECT t.sno FROM axle_groups t WHERE t.group_name = @v0", "@v0", groupName);
        }
    }
}
