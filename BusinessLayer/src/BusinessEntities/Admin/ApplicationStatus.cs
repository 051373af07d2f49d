using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// Where an application stands in the work flow (table application_status): its status text and
    /// Status_ID, the status code of the designation whose desk holds it.
    /// </summary>
    public class ApplicationStatus
    {
        public long Application_No { get; set; }
        public string Status { get; set; }
        public int Status_ID { get; set; }
        public string Comments_From { get; set; }
        public string Comments_Forward { get; set; }
        public string Comments_Return { get; set; }
        public long AuditBy { get; set; }

        /// <summary>The number of applications on the desks of one status code.</summary>
        public long ViewStatusCountE(int statusId)
        {
            return DBHelper.Count("SELECT COUNT(*) FROM application_status WHERE status_id = @s", "@s", statusId);
        }

        /// <summary>Marks that an employee opened the application.</summary>
        public void EmployeeUpdateComments(ApplicationStatus a)
        {
            DBHelper.Execute("UPDATE application_status SET emp_read = 'yes' WHERE application_no = @a", "@a", a.Application_No);
        }

        /// <summary>Records the application's new status and desk (Status_ID), who moved it and when.</summary>
        public void UpdateComments(ApplicationStatus a)
        {
            DBHelper.Execute("UPDATE application_status SET status = @s, status_id = @i, comments_from = @f, comments_forward = @fw, comments_return = @r, audit_by = @b, audit_date = NOW() WHERE application_no = @a",
                "@s", a.Status, "@i", a.Status_ID, "@f", a.Comments_From, "@fw", a.Comments_Forward, "@r", a.Comments_Return, "@b", a.AuditBy, "@a", a.Application_No);
        }
    

        /// <summary>Puts a new application on a desk.</summary>
        public void AddStatus(ApplicationStatus a)
        {
            DBHelper.Execute("INSERT INTO application_status (application_no, status, status_id, comments_from, comments_forward, comments_return, audit_by, audit_date) VALUES (@a, @s, @i, @f, @fw, @r, @b, NOW())",
                "@a", a.Application_No, "@s", a.Status, "@i", a.Status_ID, "@f", a.Comments_From, "@fw", a.Comments_Forward, "@r", a.Comments_Return, "@b", a.AuditBy);
        }

        /// <summary>An application's place in the work flow, or null.</summary>
        public ApplicationStatus ViewStatus(int applicationNo)
        {
            return DBHelper.One<ApplicationStatus>("SELECT * FROM application_status WHERE application_no = @a", "@a", applicationNo);
        }

        /// <summary>Every application's place (the page counts them per desk).</summary>
        public List<ApplicationStatus> ViewStatusCount()
        {
            return DBHelper.ListOrEmpty<ApplicationStatus>("SELECT * FROM application_status ORDER BY status_id");
        }
}
}
