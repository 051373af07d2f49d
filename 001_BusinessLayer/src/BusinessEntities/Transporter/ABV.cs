using System;
using System.Collections.Generic;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A row of the abnormal-load permits report: an issued permit with its load (the rows Reports.AbnormalLoadPermit selects).</summary>
    public class ABV
    {
        public long Permit_No { get; set; }
        public DateTime Permit_Date { get; set; }
        public DateTime Application_Date { get; set; }
        public string Transporter_Name { get; set; }
        public string Address1 { get; set; }
        public string Registration_No { get; set; }
        public string Axle_Configuration { get; set; }
        public string Cargo { get; set; }
        public decimal Total_Length { get; set; }
        public decimal Total_Width { get; set; }
        public decimal Total_Height { get; set; }
        public long Total_Weight { get; set; }
        public string Route_From { get; set; }
        public string Route_To { get; set; }
        public string Route_Via { get; set; }
        public string Authorized { get; set; }

        const string Select = "SELECT d.permit_no, d.permit_date, p.posted_date AS application_date, COALESCE(t.transporter_name, t.contact_person) AS transporter_name, t.address1, "
            + "(SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = d.application_no) AS registration_no, p.axle_configuration, c.cargo, "
            + "p.total_length, p.total_width, p.total_height, p.total_weight, p.route_from, p.route_to, p.route_via, d.authorized FROM permit_details d JOIN permit_apply p ON p.permit_app_no = d.application_no "
            + "JOIN transporter_reg t ON t.transporter_id = p.transporter_id LEFT JOIN cargo_names c ON c.sno = p.cargo_name ";

        /// <summary>The permits issued between two dates, of one transporter (0: all), or null when there is none.</summary>
        public List<ABV> GetPaymentDetails(DateTime from, DateTime to, long transporterId)
        {
            return DBHelper.List<ABV>(Select + "WHERE d.permit_date >= @f AND d.permit_date < @t AND (@tr = 0 OR p.transporter_id = @tr) ORDER BY d.permit_date",
                "@f", from.Date, "@t", to.Date.AddDays(1), "@tr", transporterId);
        }

        /// <summary>All permits issued (the report's web service), or null when there is none.</summary>
        public List<ABV> GetPaymentDetails1()
        {
            return DBHelper.List<ABV>(Select + "ORDER BY d.permit_date");
        }
    }
}
