using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A weighbridge station of a region (table wbs).</summary>
    public class WBS
    {
        public long WbsID { get; set; }
        public string Wbs_Name { get; set; }
        public long Region_ID { get; set; }

        /// <summary>The stations of a region.</summary>
        public List<WBS> GetWStations_Select(long regionId)
        {
            return DBHelper.ListOrEmpty<WBS>("SELECT wbsid, wbs_name, region_id FROM wbs WHERE region_id = @r ORDER BY wbs_name", "@r", regionId);
        }
    }
}
