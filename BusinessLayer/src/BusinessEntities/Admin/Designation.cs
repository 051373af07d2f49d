using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A designation (role) of the work flow; StatusCodes is its code on the applications' desks (table designation).</summary>
    public class Designation
    {
        public int SNO { get; set; }
        public string Desig { get; set; }
        public string Desig_Name { get; set; }
        public int StatusCodes { get; set; }
        public long AuditBy { get; set; }

        public void AddDesignation(Designation x)
        {
            DBHelper.Execute("INSERT INTO designation (desig, desig_name, status_codes, audit_by, audit_date) VALUES (@desig, @desig_name, @status_codes, @audit_by, NOW())", "@desig", x.Desig, "@desig_name", x.Desig_Name, "@status_codes", x.StatusCodes, "@audit_by", x.AuditBy);
        }

        public void UpdateDesignation(Designation x)
        {
            // A StatusCodes of 0 keeps the stored code, because NULLIF turns 0 into NULL and
            // COALESCE falls back. For example, 0 leaves 5 as 5, while 7 replaces it. A code can
            // never be set to 0 here.
            DBHelper.Execute("UPDATE designation SET desig = @desig, desig_name = @desig_name, status_codes = COALESCE(NULLIF(@status_codes, 0), status_codes), audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@desig", x.Desig, "@desig_name", x.Desig_Name, "@status_codes", x.StatusCodes, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public Designation EditDesignation(int id)
        {
            return DBHelper.One<Designation>("SELECT t.sno AS `SNO`, t.desig AS `Desig`, t.desig_name AS `Desig_Name`, t.status_codes AS `StatusCodes` FROM designation t WHERE t.sno = @key", "@key", id);
        }

        public List<Designation> GetDesignations()
        {
            return DBHelper.ListOrEmpty<Designation>("SELECT t.sno AS `SNO`, t.desig AS `Desig`, t.desig_name AS `Desig_Name`, t.status_codes AS `StatusCodes` FROM designation t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        public bool ValidateDesignation(string desig)
        {
            // Only designations in force count.
            return DBHelper.Exists("SELECT t.sno FROM designation t WHERE t.desig = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", desig);
        }

        /// <summary>The designations in force (the list the screen assignment offers).</summary>
        public List<Designation> GetDesignations_Assign()
        {
            return GetDesignations();
        }

        /// <summary>A designation by its name, with its status code, or null.</summary>
        public Designation GetStatus(string desig)
        {
            // No history filter, so a designation kept as history is found too. With no ORDER BY,
            // which of several rows with the same desig comes first is not fixed.
            return DBHelper.One<Designation>("SELECT t.sno AS SNO, t.desig AS Desig, t.desig_name AS Desig_Name, t.status_codes AS StatusCodes FROM designation t WHERE t.desig = @d", "@d", desig);
        }
    }
}
