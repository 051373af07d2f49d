using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>A delegation of one employee's desk (Assign_From) to another (Assign_To) for a period (table assign_user).</summary>
    public class AUSer
    {
        public long SNO { get; set; }
        public long Assign_From { get; set; }
        public long Assign_To { get; set; }
        public DateTime From_Date { get; set; }
        public DateTime To_Date { get; set; }
        public string Assign_Status { get; set; }
        public long AuditBy { get; set; }

        /// <summary>The employee's delegation in the given state, or null.</summary>
        public AUSer GetAssign(int empId, string status)
        {
            return DBHelper.One<AUSer>("SELECT * FROM assign_user WHERE (assign_from = @e OR assign_to = @e) AND assign_status = @s ORDER BY sno DESC LIMIT 1", "@e", empId, "@s", status);
        }

        /// <summary>All delegations in the given state, or null.</summary>
        public List<AUSer> GetAssignList_Admin(string status)
        {
            return DBHelper.List<AUSer>("SELECT * FROM assign_user WHERE assign_status = @s ORDER BY sno", "@s", status);
        }

        /// <summary>True when this delegation, in the given state, has run out (its end date is past).</summary>
        public bool IsValidDate_Admin(string status)
        {
            return DBHelper.Exists("SELECT sno FROM assign_user WHERE sno = @n AND assign_status = @s AND to_date < CURDATE()", "@n", SNO, "@s", status);
        }

        /// <summary>Ends a delegation.</summary>
        public void UpdateDeleteAssignStatus(long sno)
        {
            DBHelper.Execute("UPDATE assign_user SET assign_status = 'Deleted', audit_date = NOW() WHERE sno = @n", "@n", sno);
        }
    

        /// <summary>True when this delegation of the employee, in the given state, has run out.</summary>
        public bool IsValidDate(int empId, string status)
        {
            return DBHelper.Exists("SELECT sno FROM assign_user WHERE sno = @n AND (assign_from = @e OR assign_to = @e) AND assign_status = @s AND to_date < CURDATE()", "@n", SNO, "@e", empId, "@s", status);
        }

        /// <summary>The employee's delegations (given or received) in the given state, or null.</summary>
        public List<AUSer> GetAssignList(int empId, string status)
        {
            return DBHelper.List<AUSer>("SELECT * FROM assign_user WHERE (assign_from = @e OR assign_to = @e) AND assign_status = @s ORDER BY sno", "@e", empId, "@s", status);
        }

        public void AddAssignUser(AUSer a)
        {
            DBHelper.Execute("INSERT INTO assign_user (assign_from, assign_to, from_date, to_date, assign_status, audit_by, audit_date) VALUES (@f, @t, @fd, @td, @s, @b, NOW())",
                "@f", a.Assign_From, "@t", a.Assign_To, "@fd", a.From_Date, "@td", a.To_Date, "@s", a.Assign_Status, "@b", a.AuditBy);
        }

        /// <summary>True when the employee has already given his desk to someone.</summary>
        public bool IsValidAssign(int empId)
        {
            return DBHelper.Exists("SELECT sno FROM assign_user WHERE assign_from = @e AND assign_status = 'Active'", "@e", empId);
        }

        /// <summary>One delegation by its number, or null.</summary>
        public AUSer GetDelAssign(int sno)
        {
            return DBHelper.One<AUSer>("SELECT * FROM assign_user WHERE sno = @n", "@n", sno);
        }

        const string Names = "SELECT a.sno AS SNO, a.assign_from AS Assign_From, f.full_name AS From_Name, f.designation AS From_Designation, a.assign_to AS Assign_To, t.full_name AS To_Name, t.designation AS To_Designation, "
            + "a.from_date AS From_Date, a.to_date AS To_Date, a.assign_status AS Assign_Status, a.audit_date AS Audit_Date FROM assign_user a LEFT JOIN emp_details f ON f.emp_details_id = a.assign_from LEFT JOIN emp_details t ON t.emp_details_id = a.assign_to ";

        /// <summary>The active delegations with the employees' names.</summary>
        public DataTable GetAssignUsers_Admin()
        {
            return DBHelper.Table(Names + "WHERE a.assign_status = 'Active' ORDER BY a.sno");
        }

        /// <summary>The active delegations an employee made.</summary>
        public DataTable GetAssignUsers(int empId)
        {
            return DBHelper.Table(Names + "WHERE a.assign_status = 'Active' AND a.audit_by = @e ORDER BY a.sno", "@e", empId);
        }

        /// <summary>Each change of a delegation (Status_Flag I, U or D) and who made it (Audit_By, 0 = the administrator), from the audit rows the triggers of assign_user write.</summary>
        const string Audit = "SELECT a.sno AS SNO, a.status_flag AS Status_Flag, a.assign_status AS Assign_Status, a.from_date AS From_Date, a.to_date AS To_Date, a.assign_from AS Assign_From, a.assign_to AS Assign_To, "
            + "a.changed_on AS Audit_Date, a.audit_by AS Audit_By FROM assign_user_audit a ";

        public DataTable GetAssignList_Audit()
        {
            return DBHelper.Table(Audit + "ORDER BY a.changed_on DESC");
        }

        public DataTable GetAssignList_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table(Audit + "WHERE a.changed_on >= @f AND a.changed_on < @t ORDER BY a.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }
}
}
