using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A permit's entry in the register kept for the reports portal (table mis_olp).</summary>
    public class MIS_OLP
    {
        public string SerialNO { get; set; }
        public string MS { get; set; }
        public DateTime IssueDate { get; set; }
        public string POBOXNO { get; set; }
        public string LetterNO { get; set; }
        public DateTime LetterOF { get; set; }
        public string PermitMS { get; set; }
        public string EquipmentFrom { get; set; }
        public string EquipmentTO { get; set; }
        public string EquipmentVia { get; set; }
        public int ValidDays { get; set; }
        public int Trips { get; set; }
        public string OriginatingOfficer { get; set; }
        public string AuthorizingOfficer { get; set; }
        public int CreatedBy { get; set; }
        public string TruckRegNo { get; set; }
        public int EngineHP { get; set; }
        public string Cargo { get; set; }
        public string AxleConfiguration { get; set; }
        public string Dimensions { get; set; }
        public long GrossWeight { get; set; }

        /// <summary>True when the application's permit is already in the register.</summary>
        public bool ValidateOLP(string permitApplicationNo)
        {
            // Looks up by application number, which GetLastInsertedId stores from LetterNO.
            return DBHelper.Exists("SELECT sno FROM mis_olp WHERE permit_application_no = @a", "@a", permitApplicationNo);
        }

        /// <summary>Enters this permit in the register (LetterNO is its application's number) and gives the entry's id.</summary>
        public long GetLastInsertedId()
        {
            // Each call inserts a row, so ask ValidateOLP with LetterNO first or the permit is
            // entered twice. @a appears twice: LetterNO fills both permit_application_no and
            // letterno.
            return DBHelper.Insert("INSERT INTO mis_olp (permit_application_no, serialno, ms, issuedate, poboxno, letterno, letterof, permitms, equipmentfrom, equipmentto, equipmentvia, validdays, trips, "
                + "originatingofficer, authorizingofficer, createdby, truckregno, enginehp, cargo, axleconfiguration, dimensions, grossweight) "
                + "VALUES (@a, @s, @ms, @d, @po, @a, @lo, @pms, @ef, @et, @ev, @vd, @tr, @oo, @ao, @cb, @truck, @hp, @c, @ac, @dim, @gw)",
                "@a", LetterNO, "@s", SerialNO, "@ms", MS, "@d", IssueDate, "@po", POBOXNO, "@lo", LetterOF, "@pms", PermitMS, "@ef", EquipmentFrom, "@et", EquipmentTO, "@ev", EquipmentVia,
                "@vd", ValidDays, "@tr", Trips, "@oo", OriginatingOfficer, "@ao", AuthorizingOfficer, "@cb", CreatedBy, "@truck", TruckRegNo, "@hp", EngineHP, "@c", Cargo,
                "@ac", AxleConfiguration, "@dim", Dimensions, "@gw", GrossWeight);
        }
    }
}
