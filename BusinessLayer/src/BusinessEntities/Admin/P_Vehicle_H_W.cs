using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A height/width range of a permit vehicle type (table permit_vehicle_hw).</summary>
    public class P_Vehicle_H_W
    {
        /// <summary>
        /// This table has no audit columns, so its writes record no user or time.
        /// </summary>
        public long SNO { get; set; }
        public long Vehicle_SNO { get; set; }
        public decimal H_W_From { get; set; }
        public decimal H_W_To { get; set; }
        public string Vehicle_Name { get; set; }

        public void AddVehicleHW(P_Vehicle_H_W x)
        {
            DBHelper.Execute("INSERT INTO permit_vehicle_hw (vehicle_sno, h_w_from, h_w_to) VALUES (@vehicle_sno, @h_w_from, @h_w_to)", "@vehicle_sno", x.Vehicle_SNO, "@h_w_from", x.H_W_From, "@h_w_to", x.H_W_To);
        }

        public void UpdateVehicleHW(P_Vehicle_H_W x)
        {
            // Vehicle_SNO is left as stored; only the bounds change.
            DBHelper.Execute("UPDATE permit_vehicle_hw SET h_w_from = @h_w_from, h_w_to = @h_w_to WHERE sno = @key", "@h_w_from", x.H_W_From, "@h_w_to", x.H_W_To, "@key", x.SNO);
        }

        public P_Vehicle_H_W EditVehicleHW(int id)
        {
            // The LEFT JOIN keeps a range whose vehicle type row is gone; Vehicle_Name is then
            // null.
            return DBHelper.One<P_Vehicle_H_W>("SELECT t.sno AS `SNO`, t.vehicle_sno AS `Vehicle_SNO`, t.h_w_from AS `H_W_From`, t.h_w_to AS `H_W_To`, p.vehicle_name AS `Vehicle_Name` FROM permit_vehicle_hw t LEFT JOIN permit_vehicle p ON p.vehicle_sno = t.vehicle_sno WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetVehiclesHW()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.vehicle_sno AS `Vehicle_SNO`, t.h_w_from AS `H_W_From`, t.h_w_to AS `H_W_To`, p.vehicle_name AS `Vehicle_Name` FROM permit_vehicle_hw t LEFT JOIN permit_vehicle p ON p.vehicle_sno = t.vehicle_sno WHERE 1 = 1 ORDER BY t.sno");
        }

        /// <summary>True when the vehicle type already has a range overlapping this one.</summary>
        public bool ValidateHW(decimal from, decimal to, long vehicleSno)
        {
            // Inclusive overlap within one vehicle type: 1.5–2.0 and 2.0–2.5 clash. Ranges of
            // other types are not compared.
            return DBHelper.Exists("SELECT sno FROM permit_vehicle_hw WHERE vehicle_sno = @v AND h_w_from <= @t AND h_w_to >= @f", "@v", vehicleSno, "@f", from, "@t", to);
        }
    }
}
