using System;
using System.Collections.Generic;
using System.ComponentModel;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>A row of the daily transactions report: an application with its cargo and vehicles (the rows Reports.DailyTransaction selects).</summary>
    public class DailyV
    {
        [DisplayName("S.No")]
        public int SNO { get; set; }
        [DisplayName("Application No")]
        public string Permit_App_No { get; set; }
        [DisplayName("Application Date")]
        public DateTime Posted_Date { get; set; }
        [DisplayName("Transporter Name")]
        public string Transporter_Name { get; set; }
        [DisplayName("Cargo")]
        public string Cargo { get; set; }
        [DisplayName("Cargo Details")]
        public string Cargo_Details { get; set; }
        [DisplayName("Registration No")]
        public string Registration_No { get; set; }
        [DisplayName("Axle Configuration")]
        public string Axle_Configuration { get; set; }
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
        [DisplayName("Status")]
        public string Status { get; set; }

        /// <summary>
        /// The applications filed between two dates, of one transporter (0: all), in one width category
        /// ("from-to" as the category drop-down gives it, or "All"), or null when there is none.
        /// </summary>
        public List<DailyV> GetPaymentDetails(DateTime from, DateTime to, long transporterId, string category)
        {
            // Without a usable range the width filter runs from 0 to decimal.MaxValue, so every
            // non-negative width passes.
            decimal widthFrom = 0, widthTo = decimal.MaxValue;
            // "All", a null category, or any text that does not split into exactly two parts keeps
            // the full range. "2.5-3.5" gives 2.5 and 3.5.
            string[] range = (category ?? "All").Split('-');
            if (range.Length == 2)
            {
                // decimal.Parse follows the current culture and throws FormatException when a part
                // is not a number.
                widthFrom = decimal.Parse(range[0]);
                widthTo = decimal.Parse(range[1]);
            }
            // Both width bounds are inclusive, so a width equal to one category's upper end and
            // the next one's lower end appears under both. Dates are by filing time with the end
            // day taken whole, and a transporterId of 0 means all transporters.
            return DBHelper.List<DailyV>("SELECT p.permit_app_no, p.posted_date, COALESCE(t.transporter_name, t.contact_person) AS transporter_name, c.cargo, p.cargo_details, "
                + "(SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = p.permit_app_no) AS registration_no, p.axle_configuration, "
                + "p.total_length, p.total_width, p.total_height, p.total_weight, p.route_from, p.route_to, p.route_via, p.status FROM permit_apply p JOIN transporter_reg t ON t.transporter_id = p.transporter_id "
                + "LEFT JOIN cargo_names c ON c.sno = p.cargo_name WHERE p.posted_date >= @f AND p.posted_date < @t AND (@tr = 0 OR p.transporter_id = @tr) AND p.total_width >= @w1 AND p.total_width <= @w2 "
                + "ORDER BY p.posted_date", "@f", from.Date, "@t", to.Date.AddDays(1), "@tr", transporterId, "@w1", widthFrom, "@w2", widthTo);
        }
    }
}
