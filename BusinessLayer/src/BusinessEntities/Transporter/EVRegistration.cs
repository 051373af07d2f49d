using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>An escort vehicle's registration number given in an application (table escort_vehicle_details).</summary>
    public class EVRegistration
    {
        public long SNO { get; set; }
        public string Permit_App_No { get; set; }
        public long Vehicle_SNO { get; set; }
        public string Registration_No { get; set; }

        public void AddEVehicleRegistration(EVRegistration v)
        {
            DBHelper.Execute("INSERT INTO escort_vehicle_details (permit_app_no, vehicle_sno, registration_no) VALUES (@a, @v, @r)",
                "@a", v.Permit_App_No, "@v", v.Vehicle_SNO, "@r", v.Registration_No);
        }

        public void DeleteERegistration(string permitAppNo)
        {
            DBHelper.Execute("DELETE FROM escort_vehicle_details WHERE permit_app_no = @a", "@a", permitAppNo);
        }

        /// <summary>The escort vehicles of an application.</summary>
        public List<EVRegistration> GetEReg(string permitAppNo)
        {
            return DBHelper.ListOrEmpty<EVRegistration>("SELECT * FROM escort_vehicle_details WHERE permit_app_no = @a ORDER BY sno", "@a", permitAppNo);
        }

        /// <summary>True when an application names an escort vehicle of this type.</summary>
        public bool ValidateEscortReg(long vehicleSno)
        {
            return DBHelper.Exists("SELECT sno FROM escort_vehicle_details WHERE vehicle_sno = @v", "@v", vehicleSno);
        }
    }
}
