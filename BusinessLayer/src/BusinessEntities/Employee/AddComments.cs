using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>
    /// A comment an employee gives on an application when he moves it (table permit_comments): who
    /// (AuditBy, his Designation), the step (Status, Status_ID = the desk it goes to), from which desk
    /// (Comments_From) to which (Comments_Given).
    /// </summary>
    public class AddComments
    {
        public long Application_No { get; set; }
        public long Transporter_ID { get; set; }
        public string Comments { get; set; }
        public string Designation { get; set; }
        public string Status { get; set; }
        public int Status_ID { get; set; }
        public int Status_Code { get; set; }
        public string Comments_From { get; set; }
        public string Comments_Given { get; set; }
        public long AuditBy { get; set; }
        public long Emp_Detail_ID { get; set; }
        public string FullName { get; set; }

        const string Who = "SELECT c.application_no, c.designation, c.status, c.status_id, c.comments, c.comments_from, c.comments_given, c.audit_by AS emp_detail_id, "
            + "COALESCE(e.full_name, 'Automatic Invoice') AS fullname FROM permit_comments c LEFT JOIN emp_details e ON e.emp_details_id = c.audit_by ";

        public void InsertComments(AddComments c)
        {
            DBHelper.Execute("INSERT INTO permit_comments (application_no, transporter_id, comments, designation, status, status_id, comments_from, comments_given, audit_by, audit_date) "
                + "VALUES (@a, @t, @c, @d, @s, @i, @f, @g, @b, NOW())",
                "@a", c.Application_No, "@t", c.Transporter_ID, "@c", c.Comments, "@d", c.Designation, "@s", c.Status, "@i", c.Status_ID, "@f", c.Comments_From, "@g", c.Comments_Given, "@b", c.AuditBy);
        }

        /// <summary>The comments on an application, oldest first, with who gave them.</summary>
        public DataTable CheckComments(long applicationNo)
        {
            return DBHelper.Table("SELECT c.sno AS SNO, c.comments AS Comments, c.designation AS Designation, c.status AS Status, c.comments_from AS Comments_From, c.comments_given AS Comments_Given, "
                + "c.audit_date AS Audit_Date, COALESCE(e.full_name, 'Applicant') AS FullName FROM permit_comments c LEFT JOIN emp_details e ON e.emp_details_id = c.audit_by "
                + "WHERE c.application_no = @a ORDER BY c.sno", "@a", applicationNo);
        }

        /// <summary>The comments given to one party (Comments_Given) at one step of an application.</summary>
        public List<PermitComments> AppComments(long applicationNo, string givenTo, string status)
        {
            return DBHelper.ListOrEmpty<PermitComments>("SELECT application_no, comments, audit_date FROM permit_comments WHERE application_no = @a AND comments_given = @g AND status = @s ORDER BY sno",
                "@a", applicationNo, "@g", givenTo, "@s", status);
        }

        /// <summary>Who last commented on the application as the given designation, or null.</summary>
        public AddComments GetFullName(string designation, int applicationNo)
        {
            return DBHelper.One<AddComments>(Who + "WHERE c.application_no = @a AND c.designation = @d ORDER BY c.sno DESC LIMIT 1", "@a", applicationNo, "@d", designation);
        }

        /// <summary>Who moved the application to the given status, or null.</summary>
        public AddComments GetFullName_New(string status, long applicationNo)
        {
            return DBHelper.One<AddComments>(Who + "WHERE c.application_no = @a AND c.status = @s ORDER BY c.sno DESC LIMIT 1", "@a", applicationNo, "@s", status);
        }

        /// <summary>Who (the clerk) moved the application to the given status, or null.</summary>
        public AddComments GetFullName_ALC(string status, long applicationNo)
        {
            return GetFullName_New(status, applicationNo);
        }

        /// <summary>True when the application reached the status with no employee's hand (an automatic invoice).</summary>
        public bool GetFullName_Automatic(string status, long applicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_comments WHERE application_no = @a AND status = @s AND (audit_by IS NULL OR audit_by = 0 OR comments = 'Automatic Invoice')", "@a", applicationNo, "@s", status);
        }

        /// <summary>Who moved the application to the given status, or null.</summary>
        public AddComments GetFName(string status, long applicationNo)
        {
            return GetFullName_New(status, applicationNo);
        }

        /// <summary>Who last moved the application to the given desk (status code), or null.</summary>
        public AddComments GetFName1(long statusId, long applicationNo)
        {
            return DBHelper.One<AddComments>(Who + "WHERE c.application_no = @a AND c.status_id = @s ORDER BY c.sno DESC LIMIT 1", "@a", applicationNo, "@s", statusId);
        }

        /// <summary>Records that an employee opened an application's comments.</summary>
        public void ViewComments(long empId, long transporterId, long applicationNo)
        {
            DBHelper.Execute("INSERT INTO comment_views (emp_details_id, transporter_id, application_no, view_date) VALUES (@e, @t, @a, NOW())", "@e", empId, "@t", transporterId, "@a", applicationNo);
        }

        /// <summary>The designations (with their status codes) up to the given code: the desks an overview counts.</summary>
        public List<AddComments> PStatus_DSE(int statusCode)
        {
            return DBHelper.ListOrEmpty<AddComments>("SELECT desig AS designation, status_codes AS status_code FROM designation WHERE status_codes BETWEEN 1 AND @c AND (history IS NULL OR history != 'yes') ORDER BY status_codes", "@c", statusCode);
        }

        /// <summary>The number of applications on the desks up to the given code.</summary>
        public long CheckPreviousStatus(int statusCode)
        {
            return DBHelper.Count("SELECT COUNT(*) FROM application_status WHERE status_id BETWEEN 1 AND @c", "@c", statusCode);
        }
    }
}
