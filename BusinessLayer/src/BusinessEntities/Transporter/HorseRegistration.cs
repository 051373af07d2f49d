using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>The registration document of a prime mover (horse) attached to an application (table horse_details).</summary>
    public class HorseRegistration
    {
        public long SNO { get; set; }
        public string Permit_App_No { get; set; }
        public long Vehicle_SNO { get; set; }
        public string Horse_FileName { get; set; }
        public string Horse_CT { get; set; }

        public void AddHorseRegistration(HorseRegistration h)
        {
            DBHelper.Execute("INSERT INTO horse_details (permit_app_no, vehicle_sno, horse_filename, horse_ct) VALUES (@a, @v, @f, @c)",
                "@a", h.Permit_App_No, "@v", h.Vehicle_SNO, "@f", h.Horse_FileName, "@c", h.Horse_CT);
        }

        public void DeleteHorse(string permitAppNo)
        {
            DBHelper.Execute("DELETE FROM horse_details WHERE permit_app_no = @a", "@a", permitAppNo);
        }

        public List<HorseRegistration> GetHorse(string permitAppNo)
        {
            // Gives an empty list, not null, when none are found.
            return DBHelper.ListOrEmpty<HorseRegistration>("SELECT * FROM horse_details WHERE permit_app_no = @a ORDER BY sno", "@a", permitAppNo);
        }

        public List<HorseRegistration> GetHorseReg(long vehicleSno, string permitAppNo)
        {
            return DBHelper.ListOrEmpty<HorseRegistration>("SELECT * FROM horse_details WHERE vehicle_sno = @v AND permit_app_no = @a ORDER BY sno", "@v", vehicleSno, "@a", permitAppNo);
        }

        /// <summary>The first document of an application for a vehicle type, or null.</summary>
        public HorseRegistration GetSNO(string permitAppNo, long vehicleSno)
        {
            // Of several matching documents, the one with the lowest sno is returned.
            return DBHelper.One<HorseRegistration>("SELECT * FROM horse_details WHERE permit_app_no = @a AND vehicle_sno = @v ORDER BY sno LIMIT 1", "@a", permitAppNo, "@v", vehicleSno);
        }

        /// <summary>Replaces one of an application's documents (found by its old file name) with the new file.</summary>
        public void UpdateHorse_Name(HorseRegistration h, string permitAppNo, string oldFileName)
        {
            // Every row of the application that carries the old file name is changed, so two
            // documents sharing a name are both replaced. When none matches, nothing changes.
            DBHelper.Execute("UPDATE horse_details SET horse_filename = @f, horse_ct = @c WHERE permit_app_no = @a AND horse_filename = @o",
                "@f", h.Horse_FileName, "@c", h.Horse_CT, "@a", permitAppNo, "@o", oldFileName);
        }
    }
}
