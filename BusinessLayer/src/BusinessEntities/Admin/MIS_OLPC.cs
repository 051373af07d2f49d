using System;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The fees and escorts of a permit's register entry (PermitID), as the reports-portal insert page fills them.</summary>
    public class MIS_OLPC
    {
        public long PermitID { get; set; }
        public string TrafficPolice { get; set; }
        public string Vehicles { get; set; }
        public string VehicleRegNo { get; set; }
        public string RegNo { get; set; }
        public decimal TZS { get; set; }
        public decimal USD { get; set; }
        public int AbnormalPermitNO { get; set; }
        public decimal FeeOfUSD { get; set; }
        public decimal FeeOfTZS { get; set; }
        public int ERVNO { get; set; }
        public DateTime ERVDate { get; set; }
        public int CreatedBy { get; set; }
    }
}
