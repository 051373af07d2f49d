using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A permit vehicle type and how many registration numbers it takes (table permit_vehicle).</summary>
    public class P_Vehicle
    {
        public long Vehicle_SNO { get; set; }
        public string Vehicle_Name { get; set; }
        public int NO_Registrations { get; set; }
        public long AuditBy { get; set; }

        public void AddVehicle(P_Vehicle x)
        {
            DBHelper.Execute("INSERT INTO permit_vehicle (vehicle_name, no_registrations, audit_by, audit_date) VALUES (@vehicle_name, @no_registrations, @audit_by, NOW())", "@vehicle_name", x.Vehicle_Name, "@no_registrations", x.NO_Registrations, "@audit_by", x.AuditBy);
        }

        public void UpdateVehicle(P_Vehicle x)
        {
            // Rewrites name, count and audit stamp. The history flag is left as it is.
            DBHelper.Execute("UPDATE permit_vehicle SET vehicle_name = @vehicle_name, no_registrations = @no_registrations, audit_by = @audit_by, audit_date = NOW() WHERE vehicle_sno = @key", "@vehicle_name", x.Vehicle_Name, "@no_registrations", x.NO_Registrations, "@audit_by", x.AuditBy, "@key", x.Vehicle_SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateVehHist(P_Vehicle x)
        {
            // history = 'yes' is what hides the row from GetVehicles and ValidateVehicle.
            DBHelper.Execute("UPDATE permit_vehicle SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE vehicle_sno = @key", "@audit_by", x.AuditBy, "@key", x.Vehicle_SNO);
        }

        public void DeleteVehicle(long id)
        {
            DBHelper.Execute("DELETE FROM permit_vehicle WHERE vehicle_sno = @key", "@key", id);
        }

        public P_Vehicle EditVehicle(int id)
        {
            return DBHelper.One<P_Vehicle>("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM permit_vehicle t WHERE t.vehicle_sno = @key", "@key", id);
        }

        public List<P_Vehicle> GetVehicles()
        {
            // NULL needs its own test because NULL != 'yes' is not true in SQL; without it, rows
            // never flagged would drop out.
            return DBHelper.ListOrEmpty<P_Vehicle>("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM permit_vehicle t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.vehicle_sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetVehicles_Audit()
        {
            // History shows which audited changes moved a row into history.
            return DBHelper.Table("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.status_flag AS Status_Flag, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_vehicle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetVehicles_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.status_flag AS Status_Flag, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_vehicle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        public bool ValidateVehicle(string vehicleName)
        {
            // Only rows not in history are checked, so a name moved to history can be added again.
            return DBHelper.Exists("SELECT t.vehicle_sno FROM permit_vehicle t WHERE t.vehicle_name = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", vehicleName);
        }

        public P_Vehicle GetVehicleName(long id)
        {
            return DBHelper.One<P_Vehicle>("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM permit_vehicle t WHERE t.vehicle_sno = @key", "@key", id);
        }

        public P_Vehicle RegCount(long id)
        {
            // Same row as GetVehicleName; the count is in NO_Registrations.
            return DBHelper.One<P_Vehicle>("SELECT t.vehicle_sno AS `Vehicle_SNO`, t.vehicle_name AS `Vehicle_Name`, t.no_registrations AS `NO_Registrations` FROM permit_vehicle t WHERE t.vehicle_sno = @key", "@key", id);
        }
    }
}
