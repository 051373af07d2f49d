using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A cargo name, optionally of a cargo load class (Clno/Cload) (table cargo_names).</summary>
    public class Cargo
    {
        public long SNO { get; set; }
        public string Cargo_Name { get; set; }
        public long Clno { get; set; }
        public string Cload { get; set; }
        public long AuditBy { get; set; }

        public void AddCargo(Cargo x)
        {
            DBHelper.Execute("INSERT INTO cargo_names (cargo, clno, cload, audit_by, audit_date) VALUES (@cargo, @clno, @cload, @audit_by, NOW())", "@cargo", x.Cargo_Name, "@clno", x.Clno, "@cload", x.Cload, "@audit_by", x.AuditBy);
        }

        public void UpdateCargo(Cargo x)
        {
            DBHelper.Execute("UPDATE cargo_names SET cargo = @cargo, clno = @clno, cload = @cload, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@cargo", x.Cargo_Name, "@clno", x.Clno, "@cload", x.Cload, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateCargoHist(Cargo x)
        {
            DBHelper.Execute("UPDATE cargo_names SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteCargo(long id)
        {
            DBHelper.Execute("DELETE FROM cargo_names WHERE sno = @key", "@key", id);
        }

        public Cargo EditCargo(long id)
        {
            return DBHelper.One<Cargo>("SELECT t.sno AS `SNO`, t.cargo AS `Cargo_Name`, t.clno AS `Clno`, t.cload AS `Cload` FROM cargo_names t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetCargos()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.cargo AS `Cargo_Name`, t.clno AS `Clno`, t.cload AS `Cload` FROM cargo_names t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetCargos_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.cargo AS `Cargo_Name`, t.cload AS `Cload`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM cargo_names_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetCargos_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.cargo AS `Cargo_Name`, t.cload AS `Cload`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM cargo_names_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        public bool ValidateCargo(string cargoName)
        {
            return DBHelper.Exists("SELECT t.sno FROM cargo_names t WHERE t.cargo = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", cargoName);
        }

        /// <summary>True when an application names this cargo.</summary>
        public bool ValidateAppCargo(long sno)
        {
            return DBHelper.Exists("SELECT application_no FROM permit_apply WHERE cargo_name = @s", "@s", sno);
        }

        /// <summary>The cargo names in force of one cargo load class.</summary>
        public List<Cargo> GetCargos_New1(long clno)
        {
            return DBHelper.ListOrEmpty<Cargo>("SELECT t.sno AS SNO, t.cargo AS Cargo_Name, t.clno AS Clno, t.cload AS Cload FROM cargo_names t WHERE t.clno = @c AND (t.history IS NULL OR t.history != 'yes') ORDER BY t.cargo", "@c", clno);
        }
    }
}
