using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>An escort vehicle type (table escort_vehicle).</summary>
    public class Vehicle
    {
        public int SNO { get; set; }
        public string Vehicle_Name { get; set; }
        public long AuditBy { get; set; }

        public void AddVehicle(Vehicle x)
        {
            DBHelper.Execute("INSERT INTO escort_vehicle (vehicle_name, audit_by, audit_date) VALUES (@vehicle_name, @audit_by, NOW())", "@vehicle_name", x.Vehicle_Name, "@audit_by", x.AuditBy);
        }

        public void UpdateVehicle(Vehicle x)
        {
            DBHelper.Execute("UPDATE escort_vehicle SET vehicle_name = @vehicle_name, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@vehicle_name", x.Vehicle_Name, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateVehHist(Vehicle x)
        {
            DBHelper.Execute("UPDATE escort_vehicle SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteVehicle(long id)
        {
            DBHelper.Execute("DELETE FROM escort_vehicle WHERE sno = @key", "@key", id);
        }

        public Vehicle EditVehicle(long id)
        {
            return DBHelper.One<Vehicle>("SELECT t.sno AS `SNO`, t.vehicle_name AS `Vehicle_Name` FROM escort_vehicle t WHERE t.sno = @key", "@key", id);
        }

        public List<Vehicle> GetVehicles()
        {
            return DBHelper.ListOrEmpty<Vehicle>("SELECT t.sno AS `SNO`, t.vehicle_name AS `Vehicle_Name` FROM escort_vehicle t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetVehicles_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.vehicle_name AS `Vehicle_Name`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM escort_vehicle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetVehicles_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.vehicle_name AS `Vehicle_Name`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM escort_vehicle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        public bool ValidateVehicle(string vehicleName)
        {
            return DBHelper.Exists("SELECT t.sno FROM escort_vehicle t WHERE t.vehicle_name = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", vehicleName);
        }
    }
}
