using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>A condition the employees attach to an application's permit (table permit_terms).</summary>
    public class Terms
    {
        public string Permit_App_No { get; set; }
        public string Conditions { get; set; }
        public long AuditBy { get; set; }

        public void AddConditions(Terms t)
        {
            DBHelper.Execute("INSERT INTO permit_terms (permit_app_no, conditions, audit_by, audit_date) VALUES (@a, @c, @b, NOW())", "@a", t.Permit_App_No, "@c", t.Conditions, "@b", t.AuditBy);
        }

        public void DeleteConditions(string permitAppNo)
        {
            // This removes every condition of the application at once; no single condition can be
            // removed.
            DBHelper.Execute("DELETE FROM permit_terms WHERE permit_app_no = @a", "@a", permitAppNo);
        }

        public bool ValidateConditions(string permitAppNo)
        {
            // True when the application has at least one condition.
            return DBHelper.Exists("SELECT sno FROM permit_terms WHERE permit_app_no = @a", "@a", permitAppNo);
        }

        /// <summary>An application's conditions in order, or null.</summary>
        public List<Terms> ViewConditions(string permitAppNo)
        {
            // Only Permit_App_No and Conditions are filled, so AuditBy stays 0.
            return DBHelper.List<Terms>("SELECT permit_app_no, conditions FROM permit_terms WHERE permit_app_no = @a ORDER BY sno", "@a", permitAppNo);
        }
    }
}
