using System;
using System.Collections.Generic;
using System.ComponentModel;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A row of the abnormal-load permits report: an issued permit with its load (the rows Reports.AbnormalLoadPermit selects).</summary>
    public class ABV
    {
        [DisplayName("S.No")]
        public int SNO { get; set; }
        [DisplayName("Permit No")]
        public long Permit_No { get; set; }
        [DisplayName("Permit Date")]
        public DateTime Permit_Date { get; set; }
        [DisplayName("Application Date")]
        public DateTime Application_Date { get; set; }
        [DisplayName("Transporter Name")]
        public string Transporter_Name { get; set; }
        [DisplayName("Address")]
        public string Address1 { get; set; }
        [DisplayName("Registration No")]
        public string Registration_No { get; set; }
        [DisplayName("Axle Configuration")]
        public string Axle_Configuration { get; set; }
        [DisplayName("Cargo")]
        public string Cargo { get; set; }
        [DisplayName("Length")]
        public decimal Total_Length { get; set; }
        [DisplayName("Width")]
        public decimal Total_Width { get; set; }
        [DisplayName("Height")]
        public decimal Total_Height { get; set; }
        [DisplayName("Weight")]
        public long Total_Weight { get; set; }
        [DisplayName("Route From")]
        public string Route_From { get; set; }
        [DisplayName("Route To")]
        public string Route_To { get; set; }
        [DisplayName("Route Via")]
        public string Route_Via { get; set; }
        [DisplayName("Authorized By")]
        public string Authorized { get; set; }

        /// <summary>
        /// Ends with a space so each method can append its own WHERE or ORDER BY. The inner joins
        /// leave out a permit whose application or transporter row is missing. The cargo join is
        /// outer, so a missing cargo only leaves Cargo empty. Registration_No joins the
        /// application's vehicles with '/' in their sno order.
        /// </summary>
        const string Select = "SELECT d.permit_no, d.permit_date, p.posted_date AS application_date, COALESCE(t.transporter_name, t.contact_person) AS transporter_name, t.address1, "
            + "(SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = d.application_no) AS registration_no, p.axle_configuration, c.cargo, "
            + "p.total_length, p.total_width, p.total_height, p.total_weight, p.route_from, p.route_to, p.route_via, d.authorized FROM permit_details d JOIN permit_apply p ON p.permit_app_no = d.application_no "
            + "JOIN transporter_reg t ON t.transporter_id = p.transporter_id LEFT JOIN cargo_names c ON c.sno = p.cargo_name ";

        /// <summary>The permits issued between two dates, of one transporter (0: all), or null when there is none.</summary>
        public List<ABV> GetPaymentDetails(DateTime from, DateTime to, long transporterId)
        {
            // The end day counts whole: a "to" of day 3 at 14:00 becomes "before day 4 at 00:00",
            // and "from" is cut to midnight. A transporterId of 0 matches every transporter.
            return DBHelper.List<ABV>(Select + "WHERE d.permit_date >= @f AND d.permit_date < @t AND (@tr = 0 OR p.transporter_id = @tr) ORDER BY d.permit_date",
                "@f", from.Date, "@t", to.Date.AddDays(1), "@tr", transporterId);
        }

        /// <summary>All permits issued (the report's web service), or null when there is none.</summary>
        public List<ABV> GetPaymentDetails1()
        {
            // No date or transporter filter applies, so every issued permit is listed.
            return DBHelper.List<ABV>(Select + "ORDER BY d.permit_date");
        }
    }
}
