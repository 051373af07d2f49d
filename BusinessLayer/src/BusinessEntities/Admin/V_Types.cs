using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A vehicle type and how many registration numbers it takes (table vehicle_types).</summary>
    public class V_Types
    {
        public long Vehicle_SNO { get; set; }
        public string Vehicle_Name { get; set; }
        public int NO_Registrations { get; set; }

        public void AddVehicle(V_Types x)
        {
            // Nothing here stops a duplicate name; ValidateVehicle tells whether one exists.
            DBHelper.Execute("INSERT INTO vehicle_types (vehicle_name, no_registrations) VALUES (@vehicle_name, @no_registrations)", "@vehicle_name", x.Vehicle_Name, "@no_registrations", x.NO_Registrations);
        }

        public void UpdateVehicle(V_Types x)
        {
            DBHelper.Execute("UPDATE vehicle_types SET vehicle_name = @vehicle_name, no_registrations = @no_registrations WHERE vehicle_sno = @key", "@vehicle_name", x.Vehicle_Name, "@no_registrations", x.NO_Registrations, "@key", x.Vehicle_SNO);
        }

        public void DeleteVehicle(long id)
        {
            // This removes the row outright; this table has no history mark in these queries.
            DBHelper.Execute("DELETE FROM vehicle_types WHERE vehicle_sno = @key", "@key", id);
        }

        public V_Types EditVehicle(long id)
        {
            return DBHelper.One<V_Types>("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM vehicle_types t WHERE t.vehicle_sno = @key", "@key", id);
        }

        public DataTable GetVehicles()
        {
            // 1 = 1 filters nothing, so every vehicle type is listed.
            return DBHelper.Table("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM vehicle_types t WHERE 1 = 1 ORDER BY t.vehicle_sno");
        }

        public bool ValidateVehicle(string vehicleName)
        {
            // The name must match exactly; case follows the column's collation.
            return DBHelper.Exists("SELECT t.vehicle_sno FROM vehicle_types t WHERE t.vehicle_name = @v0", "@v0", vehicleName);
        }
    }
}
