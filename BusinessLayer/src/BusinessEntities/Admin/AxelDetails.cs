using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// An axle configuration of a permit vehicle type (table axle_master: Gvm_Cal_Sno, Configuration_Type,
    /// Axel_Configuration such as "1+2+3", No_Axels, Total_GVM) and its axles (table axle_details: Axel_No,
    /// Axel_Allowed_Weight, the axle group GSno/GroupName).
    /// </summary>
    public class AxelDetails
    {
        public long SNO { get; set; }
        public long Gvm_Cal_Sno { get; set; }
        public int Configuration_Type { get; set; }
        public string Vehicle_Type { get; set; }
        public string Axel_Configuration { get; set; }
        public long No_Axels { get; set; }
        public long Total_GVM { get; set; }
        public long Axel_No { get; set; }
        public long Axel_Allowed_Weight { get; set; }
        public long? GSno { get; set; }
        public string GroupName { get; set; }
        public long AuditBy { get; set; }

        const string Master = "SELECT m.gvm_cal_sno, m.configuration_type, v.vehicle_name AS vehicle_type, m.axel_configuration, m.no_axels, m.total_gvm FROM axle_master m "
            + "LEFT JOIN permit_vehicle v ON v.vehicle_sno = m.configuration_type ";

        public void AddAxelMaster(AxelDetails a)
        {
            DBHelper.Execute("INSERT INTO axle_master (configuration_type, axel_configuration, no_axels, total_gvm, audit_by, audit_date) VALUES (@t, @c, @n, @g, @b, NOW())",
                "@t", a.Configuration_Type, "@c", a.Axel_Configuration, "@n", a.No_Axels, "@g", a.Total_GVM, "@b", a.AuditBy);
        }

        /// <summary>The id of the configuration added last.</summary>
        public long GetLastInsertedId()
        {
            return DBHelper.Count("SELECT COALESCE(MAX(gvm_cal_sno), 0) FROM axle_master");
        }

        public void UpdateAxelMaster(AxelDetails a)
        {
            DBHelper.Execute("UPDATE axle_master SET axel_configuration = @c, no_axels = @n, total_gvm = @g, audit_by = @b, audit_date = NOW() WHERE gvm_cal_sno = @id",
                "@c", a.Axel_Configuration, "@n", a.No_Axels, "@g", a.Total_GVM, "@b", a.AuditBy, "@id", a.Gvm_Cal_Sno);
        }

        public void DeleteAxelMaster(int gvmCalSno)
        {
            DBHelper.Execute("DELETE FROM axle_master WHERE gvm_cal_sno = @id", "@id", gvmCalSno);
        }

        /// <summary>True when the vehicle type already has this configuration.</summary>
        public bool ValidateAxelMaster(int vehicleType, string configuration)
        {
            return DBHelper.Exists("SELECT gvm_cal_sno FROM axle_master WHERE configuration_type = @t AND axel_configuration = @c", "@t", vehicleType, "@c", configuration);
        }

        public AxelDetails EAxelMaster(int gvmCalSno)
        {
            return DBHelper.One<AxelDetails>(Master + "WHERE m.gvm_cal_sno = @id", "@id", gvmCalSno);
        }

        /// <summary>A vehicle type's configuration by its name (its number of axles), or null.</summary>
        public AxelDetails AxelCount(long vehicleType, string configuration)
        {
            return DBHelper.One<AxelDetails>(Master + "WHERE m.configuration_type = @t AND m.axel_configuration = @c", "@t", vehicleType, "@c", configuration);
        }

        /// <summary>A vehicle type's configuration by its name (its allowed gross mass and id), or null.</summary>
        public AxelDetails AxelCount_UP(long vehicleType, string configuration)
        {
            return AxelCount(vehicleType, configuration);
        }

        /// <summary>The configurations of a vehicle type.</summary>
        public List<AxelDetails> GetTypeAxel(long vehicleType)
        {
            return DBHelper.ListOrEmpty<AxelDetails>(Master + "WHERE m.configuration_type = @t ORDER BY m.axel_configuration", "@t", vehicleType);
        }

        /// <summary>The configurations with their vehicle types.</summary>
        public DataTable GetAxelDetails()
        {
            return DBHelper.Table("SELECT m.gvm_cal_sno AS Gvm_Cal_Sno, v.vehicle_name AS Vehicle_Type, m.axel_configuration AS Axel_Configuration, m.no_axels AS No_Axels, m.total_gvm AS Total_GVM "
                + "FROM axle_master m LEFT JOIN permit_vehicle v ON v.vehicle_sno = m.configuration_type ORDER BY v.vehicle_name, m.axel_configuration");
        }

        /// <summary>Each change of a configuration (Status_Flag I, U or D), from the audit rows the triggers of axle_master write.</summary>
        const string Audit = "SELECT m.gvm_cal_sno AS Gvm_Cal_Sno, m.status_flag AS Status_Flag, v.vehicle_name AS Vehicle_Type, m.axel_configuration AS Axel_Configuration, m.no_axels AS No_Axels, m.total_gvm AS Total_GVM, "
            + "m.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM axle_master_audit m LEFT JOIN permit_vehicle v ON v.vehicle_sno = m.configuration_type "
            + "LEFT JOIN emp_details e ON e.emp_details_id = m.audit_by ";

        public DataTable GetAxelDetails_Audit()
        {
            return DBHelper.Table(Audit + "ORDER BY m.changed_on DESC");
        }

        public DataTable GetAxelDetails_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table(Audit + "WHERE m.changed_on >= @f AND m.changed_on < @t ORDER BY m.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        public void AddAxel(AxelDetails a)
        {
            DBHelper.Execute("INSERT INTO axle_details (gvm_cal_sno, axel_no, axel_allowed_weight, gsno, groupname, audit_by, audit_date) VALUES (@g, @n, @w, @s, @gn, @b, NOW())",
                "@g", a.Gvm_Cal_Sno, "@n", a.Axel_No, "@w", a.Axel_Allowed_Weight, "@s", a.GSno, "@gn", a.GroupName, "@b", a.AuditBy);
        }

        public void UpdateAxel(AxelDetails a)
        {
            DBHelper.Execute("UPDATE axle_details SET gvm_cal_sno = @g, axel_no = @n, axel_allowed_weight = @w, gsno = @s, groupname = @gn, audit_by = @b, audit_date = NOW() WHERE sno = @id",
                "@g", a.Gvm_Cal_Sno, "@n", a.Axel_No, "@w", a.Axel_Allowed_Weight, "@s", a.GSno, "@gn", a.GroupName, "@b", a.AuditBy, "@id", a.SNO);
        }

        /// <summary>Removes the axles of a configuration.</summary>
        public void DeleteAxelDetails(int gvmCalSno)
        {
            DBHelper.Execute("DELETE FROM axle_details WHERE gvm_cal_sno = @id", "@id", gvmCalSno);
        }

        /// <summary>The axles of a configuration in order, each with its own row number in Gvm_Cal_Sno (the key the callers join and update by).</summary>
        public List<AxelDetails> AxelWeight_SNo_List(long gvmCalSno)
        {
            return DBHelper.ListOrEmpty<AxelDetails>("SELECT sno, sno AS gvm_cal_sno, axel_no, axel_allowed_weight, gsno, groupname FROM axle_details WHERE gvm_cal_sno = @g ORDER BY sno", "@g", gvmCalSno);
        }

        /// <summary>The axles of the configuration set in Gvm_Cal_Sno, in order.</summary>
        public List<AxelDetails> EAxelDetails()
        {
            return DBHelper.ListOrEmpty<AxelDetails>("SELECT * FROM axle_details WHERE gvm_cal_sno = @g ORDER BY sno", "@g", Gvm_Cal_Sno);
        }

        /// <summary>
        /// The allowed weight of an axle group of a configuration: the axle whose number is the group's
        /// axle count, in the configuration of that name and id (the spacing the applicant entered is not
        /// part of the setup), or null.
        /// </summary>
        public AxelDetails AxelWeight_Auto_SNO(string configuration, long axleNo, long gvmCalSno, long spacing)
        {
            return DBHelper.One<AxelDetails>("SELECT d.* FROM axle_details d JOIN axle_master m ON m.gvm_cal_sno = d.gvm_cal_sno WHERE m.gvm_cal_sno = @g AND m.axel_configuration = @c AND d.axel_no = @n ORDER BY d.sno LIMIT 1",
                "@g", gvmCalSno, "@c", configuration, "@n", axleNo);
        }
    }
}
