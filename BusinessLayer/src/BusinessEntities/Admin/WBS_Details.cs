using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// The weighbridges of a station (table weighbridge: WbID, Wb_Name) and the verifications of permits
    /// made there by the police or weighbridge staff (table wbs_details).
    /// </summary>
    public class WBS_Details
    {
        public string WbID { get; set; }
        public string Wb_Name { get; set; }
        public long Permit_No { get; set; }
        public string Permit_App_No { get; set; }
        public string Verify_Name { get; set; }
        public string Comminets { get; set; }
        public long PostedBy { get; set; }

        /// <summary>True when this weighbridge has already verified the permit.</summary>
        public bool ValidateWB_Verify(string wbId, string permitAppNo, long permitNo)
        {
            return DBHelper.Exists("SELECT sno FROM wbs_details WHERE wb_id = @w AND permit_app_no = @a AND permit_no = @p", "@w", wbId, "@a", permitAppNo, "@p", permitNo);
        }

        /// <summary>Records a verification at the weighbridge of the employee who posts it.</summary>
        public void AddVerify(WBS_Details w)
        {
            DBHelper.Execute("INSERT INTO wbs_details (wb_id, permit_app_no, permit_no, verify_name, comminets, posted_by, posted_date) "
                + "SELECT e.wb_id, @a, @p, @n, @c, @b, NOW() FROM emp_details e WHERE e.emp_details_id = @b",
                "@a", w.Permit_App_No, "@p", w.Permit_No, "@n", w.Verify_Name, "@c", w.Comminets, "@b", w.PostedBy);
        }

        /// <summary>The weighbridges of a station.</summary>
        public List<WBS_Details> GetWNames_Select(long wbsId)
        {
            return DBHelper.ListOrEmpty<WBS_Details>("SELECT wbid, wb_name FROM weighbridge WHERE wbs_id = @s ORDER BY wb_name", "@s", wbsId);
        }

        /// <summary>The verifications between two dates in a region, station and weighbridge (0, empty or "All": all).</summary>
        public DataTable Wb_Report(DateTime from, DateTime to, long regionId, long wbsId, string wbId)
        {
            return DBHelper.Table("SELECT d.sno AS SNO, d.permit_no AS Permit_No, d.permit_app_no AS Permit_App_No, d.verify_name AS Verify_Name, d.comminets AS Comminets, d.posted_date AS Posted_Date, "
                + "e.full_name AS Full_Name, e.designation AS Designation, e.region_name AS Region_Name, e.wbs_name AS Wbs_Name, e.wb_name AS Wb_Name FROM wbs_details d LEFT JOIN emp_details e ON e.emp_details_id = d.posted_by "
                + "WHERE d.posted_date >= @f AND d.posted_date < @t AND (@r = 0 OR e.region_id = @r) AND (@s = 0 OR e.wbs_id = @s) AND (@w = '' OR @w = 'All' OR d.wb_id = @w) ORDER BY d.posted_date DESC",
                "@f", from.Date, "@t", to.Date.AddDays(1), "@r", regionId, "@s", wbsId, "@w", wbId ?? string.Empty);
        }
    }
}
