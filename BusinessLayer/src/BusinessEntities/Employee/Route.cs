using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>A route survey report (table route_survey), valid for six months from the survey.</summary>
    public class Route
    {
        public long SNo { get; set; }
        public string Route_Survey_No { get; set; }
        public string Route_Details { get; set; }
        public DateTime Route_Survey_Date { get; set; }
        public DateTime Valid_Date { get; set; }
        public string Route_Survey_LInk_Report { get; set; }
        public long AuditBy { get; set; }

        /// <summary>The highest survey number so far (0 when none).</summary>
        public int GetLastInsertedId()
        {
            // COALESCE returns 0 on an empty table instead of NULL.
            return (int)DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM route_survey");
        }

        public void AddRoute(Route r)
        {
            // An SNo of 0 is sent as NULL, leaving the number to the table. Valid_Date is stored
            // as given, not derived from the survey date here.
            DBHelper.Execute("INSERT INTO route_survey (sno, route_survey_no, route_details, route_survey_date, valid_date, route_survey_link_report, audit_by, audit_date) VALUES (NULLIF(@n, 0), @no, @d, @sd, @v, @l, @b, NOW())",
                "@n", r.SNo, "@no", r.Route_Survey_No, "@d", r.Route_Details, "@sd", r.Route_Survey_Date, "@v", r.Valid_Date, "@l", r.Route_Survey_LInk_Report, "@b", r.AuditBy);
        }
    }
}
