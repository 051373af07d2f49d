using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A region of weighbridge stations (table region).</summary>
    public class Region
    {
        public long RegionID { get; set; }
        public string Region_Name { get; set; }
        public string Region_Status { get; set; }

        public void AddRegion(Region x)
        {
            DBHelper.Execute("INSERT INTO region (region_name, region_status) VALUES (@region_name, @region_status)", "@region_name", x.Region_Name, "@region_status", x.Region_Status);
        }

        public void UpdateRegion(Region x)
        {
            // Overwrites both fields, including a null status.
            DBHelper.Execute("UPDATE region SET region_name = @region_name, region_status = @region_status WHERE regionid = @key", "@region_name", x.Region_Name, "@region_status", x.Region_Status, "@key", x.RegionID);
        }

        public void DeleteRegion(long id)
        {
            // Deletes with no check of its own; ValidateRegion_Delete and ValidateRegion_Others
            // are the checks for links from employees and stations.
            DBHelper.Execute("DELETE FROM region WHERE regionid = @key", "@key", id);
        }

        public Region EditRegion(long id)
        {
            return DBHelper.One<Region>("SELECT t.regionid AS `RegionID`, t.region_name AS `Region_Name`, t.region_status AS `Region_Status` FROM region t WHERE t.regionid = @key", "@key", id);
        }

        public bool ValidateRegion(string regionName)
        {
            // Compares against every region, active or not, so an inactive name still counts as
            // taken.
            return DBHelper.Exists("SELECT t.regionid FROM region t WHERE t.region_name = @v0", "@v0", regionName);
        }

        /// <summary>Every region, active or not.</summary>
        public List<Region> GetRegions()
        {
            // Sorted by name, not by key.
            return DBHelper.ListOrEmpty<Region>("SELECT t.regionid AS RegionID, t.region_name AS Region_Name, t.region_status AS Region_Status FROM region t ORDER BY t.region_name");
        }

        /// <summary>True when an employee works in the region.</summary>
        public bool ValidateRegion_Delete(long id)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE region_id = @r", "@r", id);
        }

        /// <summary>True when a weighbridge station lies in the region.</summary>
        public bool ValidateRegion_Others(long id)
        {
            return DBHelper.Exists("SELECT wbsid FROM wbs WHERE region_id = @r", "@r", id);
        }
    }
}
