using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A department of the ministry (table department).</summary>
    public class Department
    {
        public long DeptID { get; set; }
        public string Department_Name { get; set; }
        public long AuditBy { get; set; }

        public void AddDept(Department x)
        {
            DBHelper.Execute("INSERT INTO department (department_name, audit_by, audit_date) VALUES (@department_name, @audit_by, NOW())", "@department_name", x.Department_Name, "@audit_by", x.AuditBy);
        }

        public void UpdateDepartment(Department x)
        {
            // Keyed by DeptID, the deptid column; the history mark is left unchanged.
            DBHelper.Execute("UPDATE department SET department_name = @department_name, audit_by = @audit_by, audit_date = NOW() WHERE deptid = @key", "@department_name", x.Department_Name, "@audit_by", x.AuditBy, "@key", x.DeptID);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateDeptHist(Department x)
        {
            // Marked rows drop out of GetDepartments and ValidateDept, so the name can be used
            // again.
            DBHelper.Execute("UPDATE department SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE deptid = @key", "@audit_by", x.AuditBy, "@key", x.DeptID);
        }

        public void DeleteDepartment(long id)
        {
            // Removes the row for good, unlike UpdateDeptHist.
            DBHelper.Execute("DELETE FROM department WHERE deptid = @key", "@key", id);
        }

        public Department EditDepartment(int id)
        {
            // No history filter: a department kept as history is still found by its id.
            return DBHelper.One<Department>("SELECT t.deptid AS `DeptID`, t.department_name AS `Department_Name` FROM department t WHERE t.deptid = @key", "@key", id);
        }

        public List<Department> GetDepartments()
        {
            // A NULL history counts as in force. Without the IS NULL test those rows would drop
            // out, since NULL != 'yes' is not true.
            return DBHelper.ListOrEmpty<Department>("SELECT t.deptid AS `DeptID`, t.department_name AS `Department_Name` FROM department t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.deptid");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetDepartments_Audit()
        {
            return DBHelper.Table("SELECT t.deptid AS `DeptID`, t.status_flag AS Status_Flag, t.department_name AS `Department_Name`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM department_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetDepartments_Audit_Date(DateTime from, DateTime to)
        {
            // The upper bound is the midnight after to and is exclusive, so the whole of the last
            // day is in.
            return DBHelper.Table("SELECT t.deptid AS `DeptID`, t.status_flag AS Status_Flag, t.department_name AS `Department_Name`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM department_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        public bool ValidateDept(string departmentName)
        {
            // Compares only against names in force.
            return DBHelper.Exists("SELECT t.deptid FROM department t WHERE t.department_name = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", departmentName);
        }
    }
}
