using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A vehicle registration number given in an application (table permit_vehicle_details; Reports.cs reads it).</summary>
    public class VehicleRegistration
    {
        public long SNO { get; set; }
        public string Permit_App_No { get; set; }
        public long Vehicle_SNO { get; set; }
        public string Registration_No { get; set; }
        public string Certificate_No { get; set; }

        public void AddVehicleRegistration(VehicleRegistration v)
        {
            DBHelper.Execute("INSERT INTO permit_vehicle_details (permit_app_no, vehicle_sno, registration_no, certificate_no) VALUES (@a, @v, @r, @c)",
                "@a", v.Permit_App_No, "@v", v.Vehicle_SNO, "@r", v.Registration_No, "@c", v.Certificate_No);
        }

        public void DeleteRegistration(string permitAppNo)
        {
            DBHelper.Execute("DELETE FROM permit_vehicle_details WHERE permit_app_no = @a", "@a", permitAppNo);
        }

        /// <summary>The registrations of an application.</summary>
        public List<VehicleRegistration> GetReg(string permitAppNo)
        {
            return DBHelper.ListOrEmpty<VehicleRegistration>("SELECT * FROM permit_vehicle_details WHERE permit_app_no = @a ORDER BY sno", "@a", permitAppNo);
        }

        /// <summary>The registrations of an application for one vehicle type.</summary>
        public List<VehicleRegistration> GetVehicleReg(long vehicleSno, string permitAppNo)
        {
            return DBHelper.ListOrEmpty<VehicleRegistration>("SELECT * FROM permit_vehicle_details WHERE vehicle_sno = @v AND permit_app_no = @a ORDER BY sno", "@v", vehicleSno, "@a", permitAppNo);
        }

        /// <summary>The first vehicle registration of an application, or null.</summary>
        public VehicleRegistration GetDet(string permitAppNo)
        {
            return DBHelper.One<VehicleRegistration>("SELECT * FROM permit_vehicle_details WHERE permit_app_no = @a ORDER BY sno LIMIT 1", "@a", permitAppNo);
        }

        /// <summary>True when an application names a vehicle of this permit vehicle type.</summary>
        public bool ValidatePermitReg(long vehicleSno)
        {
            return DBHelper.Exists("SELECT sno FROM permit_vehicle_details WHERE vehicle_sno = @v", "@v", vehicleSno);
        }
    }
}
