using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>A comment on an application as the transporter sees or gives it (table permit_comments).</summary>
    public class PermitComments
    {
        public int Application_No { get; set; }
        public string Comments { get; set; }
        public DateTime Audit_Date { get; set; }

        /// <summary>Records the applicant's own comment.</summary>
        public void InsertComments(PermitComments c)
        {
            DBHelper.Execute("INSERT INTO permit_comments (application_no, comments, designation, comments_from, audit_date) VALUES (@a, @c, 'Applicant', 'Applicant', NOW())",
                "@a", c.Application_No, "@c", c.Comments);
        }
    }
}
