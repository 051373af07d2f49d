using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>
    /// An employee's account (table emp_details; the administrator is the row of the admin e-mail):
    /// sign-in, the "already signed in" flag, the failed-attempt lockout, passwords, and the desk
    /// delegation columns (Emp_Status, Assign_Designation).
    /// </summary>
    public class UserDetails
    {
        public long Emp_Details_ID { get; set; }
        public string Emp_No { get; set; }
        public string Full_Name { get; set; }
        public string Email_ID { get; set; }
        public string Pwd { get; set; }
        public string Designation { get; set; }
        public long Status_Code { get; set; }
        public int DeptID { get; set; }
        public string Department { get; set; }
        public string WorkStation { get; set; }
        public string Mobile_Number { get; set; }
        public string Emp_Active { get; set; }
        public string Emp_Status { get; set; }
        public string Assign_Designation { get; set; }
        public long Region_ID { get; set; }
        public string Region_Name { get; set; }
        public long WBS_ID { get; set; }
        public string WBS_Name { get; set; }
        public string WB_ID { get; set; }
        public string WB_Name { get; set; }
        public string Flag { get; set; }
        public DateTime C_Time { get; set; }
        public int Log_Att { get; set; }
        public DateTime Log_Time { get; set; }
        public string Log_Status { get; set; }
        public long AuditBy { get; set; }

        /// <summary>True when an employee with this e-mail exists, active or not.</summary>
        public bool IsAuthenticated_Plain(string email)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE email_id = @e", "@e", email);
        }

        /// <summary>True when an active employee has this e-mail.</summary>
        public bool IsAuthenticated(string email)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE email_id = @e AND emp_active = 'Active'", "@e", email);
        }

        public bool ValidateCredentials(string email, string pwd)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE email_id = @e AND pwd = @p", "@e", email, "@p", pwd);
        }

        /// <summary>True when the account carries the given lock status (the page passes the encoded "Blocked").</summary>
        public bool ValidateCredentials_Block(string email, string status)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE email_id = @e AND log_status = @s", "@e", email, "@s", status);
        }

        public UserDetails GetLoginUserDetails(string email)
        {
            return DBHelper.One<UserDetails>("SELECT * FROM emp_details WHERE email_id = @e", "@e", email);
        }

        public UserDetails GetEmpDetails(long id)
        {
            return DBHelper.One<UserDetails>("SELECT *, dept_id AS DeptID FROM emp_details WHERE emp_details_id = @id", "@id", id);
        }

        public UserDetails GetEmpDetails_Admin(string email)
        {
            return DBHelper.One<UserDetails>("SELECT * FROM emp_details WHERE email_id = @e", "@e", email);
        }

        /// <summary>The failed-attempt record (Log_Att, Log_Time), or null when there has been none.</summary>
        public UserDetails GetLogAtt(int id)
        {
            return DBHelper.One<UserDetails>("SELECT emp_details_id, log_att, log_time FROM emp_details WHERE emp_details_id = @id AND log_time IS NOT NULL", "@id", id);
        }

        public void UpdateLogAttemp(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET log_att = @a, log_time = NOW() WHERE emp_details_id = @id", "@a", ud.Log_Att, "@id", ud.Emp_Details_ID);
        }

        public void UpdateLogAttempt_Block(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET log_att = @a, log_status = @s, log_time = NOW() WHERE emp_details_id = @id", "@a", ud.Log_Att, "@s", ud.Log_Status, "@id", ud.Emp_Details_ID);
        }

        /// <summary>The time of the employee's last request, or null.</summary>
        public UserDetails GetTime(int id)
        {
            return DBHelper.One<UserDetails>("SELECT emp_details_id, c_time FROM emp_details WHERE emp_details_id = @id AND c_time IS NOT NULL", "@id", id);
        }

        public UserDetails GetFlag(int id)
        {
            return DBHelper.One<UserDetails>("SELECT emp_details_id, flag FROM emp_details WHERE emp_details_id = @id", "@id", id);
        }

        public void UpdateFlagT(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET flag = 'true' WHERE emp_details_id = @id", "@id", ud.Emp_Details_ID);
        }

        public void UpdateFlagF(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET flag = 'false' WHERE emp_details_id = @id", "@id", ud.Emp_Details_ID);
        }

        /// <summary>Marks the employee active now (each page load).</summary>
        public void UpdateTime(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET c_time = NOW() WHERE emp_details_id = @id", "@id", ud.Emp_Details_ID);
        }

        /// <summary>Marks the sign-in time; a successful sign-in clears the failed attempts and the block.</summary>
        public void UpdateTime1(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET c_time = NOW(), log_att = NULL, log_time = NULL, log_status = NULL WHERE emp_details_id = @id", "@id", ud.Emp_Details_ID);
        }

        public void UpdatePassword(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET pwd = @p WHERE emp_details_id = @id", "@p", ud.Pwd, "@id", ud.Emp_Details_ID);
        }

        public void UpdatePassword_Admin(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET pwd = @p WHERE email_id = @e", "@p", ud.Pwd, "@e", ud.Email_ID);
        }

        /// <summary>
        /// The employee with his delegation state (Emp_Status, Assign_Designation: the status codes whose desks he holds), or null.
        /// One never part of a delegation is Active on his own desk, as the end of a delegation leaves him.
        /// </summary>
        public UserDetails GetAssignDetails(long id)
        {
            return DBHelper.One<UserDetails>("SELECT emp_details_id, emp_no, full_name, email_id, designation, status_code, department, workstation, mobile_number, emp_active, "
                + "COALESCE(emp_status, 'Active') AS emp_status, COALESCE(assign_designation, status_code) AS assign_designation, region_id, region_name, wbs_id, wbs_name, wb_id, wb_name "
                + "FROM emp_details WHERE emp_details_id = @id", "@id", id);
        }

        /// <summary>The designation's status code of an employee.</summary>
        public UserDetails GetStatus(long id)
        {
            return DBHelper.One<UserDetails>("SELECT emp_details_id, designation, status_code FROM emp_details WHERE emp_details_id = @id", "@id", id);
        }

        /// <summary>Ends a delegation on the giving side: the employee handles his own desk again.</summary>
        public void UpdateDelFromDetails(long id)
        {
            DBHelper.Execute("UPDATE emp_details SET emp_status = 'Active', assign_designation = status_code WHERE emp_details_id = @id", "@id", id);
        }

        /// <summary>Ends a delegation on the receiving side.</summary>
        public void UpdateDelToDetails(long id)
        {
            DBHelper.Execute("UPDATE emp_details SET emp_status = 'Active', assign_designation = status_code WHERE emp_details_id = @id", "@id", id);
        }

        /// <summary>Ends one of several delegations on the receiving side: keeps the remaining designations.</summary>
        public void UpdateDelParToDetails(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET assign_designation = @d WHERE emp_details_id = @id", "@d", ud.Assign_Designation, "@id", ud.Emp_Details_ID);
        }
    

        public void AddUser(UserDetails ud)
        {
            DBHelper.Execute("INSERT INTO emp_details (emp_no, full_name, email_id, pwd, designation, status_code, dept_id, department, workstation, mobile_number, emp_active, audit_by, "
                + "region_id, region_name, wbs_id, wbs_name, wb_id, wb_name) VALUES (@no, @n, @e, @p, @d, @s, @dept, @dn, @w, @m, COALESCE(@a, 'Active'), @b, NULLIF(@r, 0), @rn, NULLIF(@ws, 0), @wsn, @wb, @wbn)",
                "@no", ud.Emp_No, "@n", ud.Full_Name, "@e", ud.Email_ID, "@p", ud.Pwd, "@d", ud.Designation, "@s", ud.Status_Code, "@dept", ud.DeptID, "@dn", ud.Department,
                "@w", ud.WorkStation, "@m", ud.Mobile_Number, "@a", ud.Emp_Active, "@b", ud.AuditBy,
                "@r", ud.Region_ID, "@rn", ud.Region_Name, "@ws", ud.WBS_ID, "@wsn", ud.WBS_Name, "@wb", ud.WB_ID, "@wbn", ud.WB_Name);
        }

        public void DeleteUser(long id)
        {
            DBHelper.Execute("DELETE FROM emp_details WHERE emp_details_id = @id", "@id", id);
        }

        /// <summary>True when any employee (active or not) has this e-mail.</summary>
        public bool IsAuthenticated_User(string email)
        {
            return IsAuthenticated_Plain(email);
        }

        /// <summary>The number of employees holding a designation.</summary>
        public int IsAuthenticatedDesig(string designation)
        {
            return (int)DBHelper.Count("SELECT COUNT(*) FROM emp_details WHERE designation = @d", "@d", designation);
        }

        /// <summary>The status code of a designation, or null.</summary>
        public UserDetails ViewStatus(string designation)
        {
            return DBHelper.One<UserDetails>("SELECT desig AS designation, status_codes AS status_code FROM designation WHERE desig = @d AND (history IS NULL OR history != 'yes')", "@d", designation);
        }

        public bool ValidateMobile(string mobile)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE mobile_number = @m", "@m", mobile);
        }

        /// <summary>True when an employee belongs to the department.</summary>
        public bool ValidateEmpDept(long deptId)
        {
            return DBHelper.Exists("SELECT emp_details_id FROM emp_details WHERE dept_id = @d", "@d", deptId);
        }

        /// <summary>The active employee of a designation (whose mobile the SMS goes to), or null.</summary>
        public UserDetails GetMobile(string designation)
        {
            return DBHelper.One<UserDetails>("SELECT * FROM emp_details WHERE designation = @d AND emp_active = 'Active' ORDER BY emp_details_id LIMIT 1", "@d", designation);
        }

        /// <summary>The active employees of a designation, or null.</summary>
        public List<UserDetails> GetMobileList(string designation)
        {
            return DBHelper.List<UserDetails>("SELECT * FROM emp_details WHERE designation = @d AND emp_active = 'Active' ORDER BY emp_details_id", "@d", designation);
        }

        /// <summary>The active employee of a designation who holds his own desk (not delegated away), or null.</summary>
        public UserDetails ViewDesignation_Active1(string designation)
        {
            return DBHelper.One<UserDetails>("SELECT * FROM emp_details WHERE designation = @d AND emp_active = 'Active' AND (emp_status IS NULL OR emp_status != 'InActive') ORDER BY emp_details_id LIMIT 1", "@d", designation);
        }

        const string Office = "emp_active = 'Active' AND status_code BETWEEN 1 AND 11 ";

        /// <summary>The office employees who may give their desk to someone (no delegation running).</summary>
        public List<UserDetails> GetAssignUsers_From_Admin()
        {
            return DBHelper.List<UserDetails>("SELECT * FROM emp_details WHERE " + Office + "AND (emp_status IS NULL OR emp_status = 'Active') ORDER BY full_name");
        }

        /// <summary>The office employees who may take the desk of the given employee.</summary>
        public List<UserDetails> GetAssignUsers_To_Admin_New(long statusCode, int fromId)
        {
            return DBHelper.List<UserDetails>("SELECT * FROM emp_details WHERE " + Office + "AND emp_details_id != @f AND status_code != @s AND (emp_status IS NULL OR emp_status = 'Active') ORDER BY full_name", "@f", fromId, "@s", statusCode);
        }

        /// <summary>The other employees of the given status code who may take the employee's desk.</summary>
        public List<UserDetails> GetAssignUsers(long statusCode, int empId)
        {
            return DBHelper.List<UserDetails>("SELECT * FROM emp_details WHERE " + Office + "AND emp_details_id != @e AND status_code = @s AND (emp_status IS NULL OR emp_status = 'Active') ORDER BY full_name", "@e", empId, "@s", statusCode);
        }

        /// <summary>The employees below the given status code who may take the employee's desk.</summary>
        public List<UserDetails> GetAssignUsers_New(long statusCode, int empId)
        {
            return DBHelper.List<UserDetails>("SELECT * FROM emp_details WHERE " + Office + "AND emp_details_id != @e AND status_code < @s AND (emp_status IS NULL OR emp_status = 'Active') ORDER BY full_name", "@e", empId, "@s", statusCode);
        }

        /// <summary>The giving side of a delegation: sets his state (InActive).</summary>
        public void UpdateFAssignDetails(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET emp_status = @s WHERE emp_details_id = @id", "@s", ud.Emp_Status, "@id", ud.Emp_Details_ID);
        }

        /// <summary>The receiving side of a delegation: his state and the desks (status codes) he now holds.</summary>
        public void UpdateTAssignDetails(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET emp_status = @s, assign_designation = @d WHERE emp_details_id = @id", "@s", ud.Emp_Status, "@d", ud.Assign_Designation, "@id", ud.Emp_Details_ID);
        }

        const string List = "SELECT emp_details_id AS Emp_Details_ID, emp_no AS Emp_No, full_name AS Full_Name, email_id AS Email_ID, designation AS Designation, department AS Department, workstation AS WorkStation, "
            + "mobile_number AS Mobile_Number, emp_active AS Emp_Active, region_name AS Region_Name, wbs_name AS WBS_Name, wb_name AS WB_Name FROM emp_details ";

        /// <summary>The employees (the administrator left out).</summary>
        public DataTable ListofUsers()
        {
            return DBHelper.Table(List + "WHERE designation != 'Admin' ORDER BY full_name");
        }

        /// <summary>The office employees.</summary>
        public DataTable ListofUsers_New_U()
        {
            return DBHelper.Table(List + "WHERE designation NOT IN ('Admin', 'Police', 'Weighbridge') ORDER BY full_name");
        }

        /// <summary>The police and weighbridge employees.</summary>
        public DataTable ListofUsers_New_WB()
        {
            return DBHelper.Table(List + "WHERE designation IN ('Police', 'Weighbridge') ORDER BY full_name");
        }

        /// <summary>Changes an employee's contact, state and place of work (police/weighbridge); what the page leaves unset stays.</summary>
        public void UpdateEmpContact(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET full_name = @n, department = @dn, dept_id = @dept, workstation = @w, mobile_number = COALESCE(@m, mobile_number), emp_active = COALESCE(@a, emp_active), "
                + "region_id = IF(@rn IS NULL, region_id, @r), region_name = COALESCE(@rn, region_name), wbs_id = IF(@sn IS NULL, wbs_id, @s), wbs_name = COALESCE(@sn, wbs_name), "
                + "wb_id = COALESCE(@wb, wb_id), wb_name = COALESCE(@wbn, wb_name) WHERE emp_details_id = @id",
                "@n", ud.Full_Name, "@dn", ud.Department, "@dept", ud.DeptID, "@w", ud.WorkStation, "@m", ud.Mobile_Number, "@a", ud.Emp_Active, "@r", ud.Region_ID, "@rn", ud.Region_Name,
                "@s", ud.WBS_ID, "@sn", ud.WBS_Name, "@wb", ud.WB_ID, "@wbn", ud.WB_Name, "@id", ud.Emp_Details_ID);
        }

        /// <summary>Changes an office employee: contact, designation and state.</summary>
        public void UpdateEmpContact1(UserDetails ud)
        {
            DBHelper.Execute("UPDATE emp_details SET full_name = @n, department = @dn, dept_id = @dept, designation = @d, status_code = @s, mobile_number = @m, emp_active = @a WHERE emp_details_id = @id",
                "@n", ud.Full_Name, "@dn", ud.Department, "@dept", ud.DeptID, "@d", ud.Designation, "@s", ud.Status_Code, "@m", ud.Mobile_Number, "@a", ud.Emp_Active, "@id", ud.Emp_Details_ID);
        }
}
}
