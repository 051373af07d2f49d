using System;
using BusinessLayer.Common;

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

        /// <summary>Stores the charges of a register entry.</summary>
        public void AddMIS_OLPC(MIS_OLPC x)
        {
            DBHelper.Execute("INSERT INTO mis_olpc (permitid, trafficpolice, vehicles, vehicleregno, regno, tzs, usd, abnormalpermitno, feeofusd, feeoftzs, ervno, ervdate, createdby) "
                + "VALUES (@p, @tp, @v, @vr, @r, @tzs, @usd, @ap, @fu, @ft, @e, @ed, @cb)",
                "@p", x.PermitID, "@tp", x.TrafficPolice, "@v", x.Vehicles, "@vr", x.VehicleRegNo, "@r", x.RegNo, "@tzs", x.TZS, "@usd", x.USD, "@ap", x.AbnormalPermitNO,
                "@fu", x.FeeOfUSD, "@ft", x.FeeOfTZS, "@e", x.ERVNO, "@ed", x.ERVDate, "@cb", x.CreatedBy);
        }
    }
}
