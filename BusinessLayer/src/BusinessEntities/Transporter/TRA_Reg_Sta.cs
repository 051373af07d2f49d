using System;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>The outcome of looking up an application's vehicle in the vehicle registry (table tra_reg_status).</summary>
    public class TRA_Reg_Sta
    {
        public string App_No { get; set; }
        public string Reg_No { get; set; }
        public string Status { get; set; }
        public string Reason { get; set; }

        public void AddTRA_Sta(TRA_Reg_Sta t)
        {
            // One row per lookup with no duplicate check; to replace an application's results,
            // call DeleteTRAStatus first.
            DBHelper.Execute("INSERT INTO tra_reg_status (app_no, reg_no, status, reason, audit_date) VALUES (@a, @r, @s, @re, NOW())", "@a", t.App_No, "@r", t.Reg_No, "@s", t.Status, "@re", t.Reason);
        }

        public void DeleteTRAStatus(string appNo)
        {
            // Removes every lookup of the application.
            DBHelper.Execute("DELETE FROM tra_reg_status WHERE app_no = @a", "@a", appNo);
        }

        /// <summary>True when lookups were made for the application.</summary>
        public bool ValidateRegStatus(string appNo)
        {
            return DBHelper.Exists("SELECT sno FROM tra_reg_status WHERE app_no = @a", "@a", appNo);
        }

        public DataTable GetTRAStaList(string appNo)
        {
            // Ordered by sno.
            return DBHelper.Table("SELECT reg_no AS Reg_No, status AS Status, reason AS Reason, audit_date AS Audit_Date FROM tra_reg_status WHERE app_no = @a ORDER BY sno", "@a", appNo);
        }
    }
}
