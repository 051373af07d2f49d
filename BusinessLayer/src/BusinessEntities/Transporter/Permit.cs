using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>
    /// An issued permit (table permit_details; Permit_Application_No is its application's number, Status
    /// "false" once it is withdrawn).
    /// </summary>
    public class Permit
    {
        public long Permit_No { get; set; }
        public string Permit_Application_No { get; set; }
        public DateTime Permit_Date { get; set; }
        public long Invoice_No { get; set; }
        public string Transporter_Name { get; set; }
        public string Authorized { get; set; }
        public string Examined { get; set; }
        public string Status { get; set; }
        public long Permit_Fee { get; set; }
        public decimal Surcharge_Fee { get; set; }
        public DateTime Permit_Fee_Date { get; set; }
        public long Receipt_No { get; set; }
        public object Truck_No { get; set; }

        const string Select = "SELECT application_no AS permit_application_no, permit_details.* FROM permit_details ";

        /// <summary>True when a permit of this number was issued.</summary>
        public bool ValidatePermitNumber(long permitNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_details WHERE permit_no = @n", "@n", permitNo);
        }

        /// <summary>The permit of this number, or null.</summary>
        public Permit GetApplication(long permitNo)
        {
            return DBHelper.One<Permit>(Select + "WHERE permit_no = @n", "@n", permitNo);
        }

        /// <summary>The permit of an application, or null.</summary>
        public Permit GetPDetails(string permitApplicationNo)
        {
            return DBHelper.One<Permit>(Select + "WHERE application_no = @a ORDER BY sno DESC LIMIT 1", "@a", permitApplicationNo);
        }

        /// <summary>True when the application has a permit.</summary>
        public bool ValidatePermit(string permitApplicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_details WHERE application_no = @a", "@a", permitApplicationNo);
        }

        /// <summary>True when the application has a permit still in force (not withdrawn).</summary>
        public bool ValidatePermit_Sta(string permitApplicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_details WHERE application_no = @a AND (status IS NULL OR status != 'false')", "@a", permitApplicationNo);
        }

        /// <summary>Issues a permit after its invoice was paid.</summary>
        public void AddPermitDetails(Permit p)
        {
            DBHelper.Execute("INSERT INTO permit_details (permit_no, application_no, permit_date, invoice_no, transporter_name, authorized, examined, permit_fee, surcharge_fee, receipt_no, permit_fee_date) "
                + "VALUES (@n, @a, @d, @i, @t, @au, @e, @f, @s, @r, NOW())",
                "@n", p.Permit_No, "@a", p.Permit_Application_No, "@d", p.Permit_Date, "@i", p.Invoice_No, "@t", p.Transporter_Name, "@au", p.Authorized, "@e", p.Examined,
                "@f", p.Permit_Fee, "@s", p.Surcharge_Fee, "@r", p.Receipt_No);
        }

        /// <summary>Issues a permit paid directly (no invoice or receipt number).</summary>
        public void AddPermitDetails_Direct(Permit p)
        {
            DBHelper.Execute("INSERT INTO permit_details (permit_no, application_no, permit_date, transporter_name, authorized, examined, permit_fee, surcharge_fee, permit_fee_date) "
                + "VALUES (@n, @a, @d, @t, @au, @e, @f, @s, NOW())",
                "@n", p.Permit_No, "@a", p.Permit_Application_No, "@d", p.Permit_Date, "@t", p.Transporter_Name, "@au", p.Authorized, "@e", p.Examined, "@f", p.Permit_Fee, "@s", p.Surcharge_Fee);
        }

        /// <summary>The highest permit number so far (0 when none).</summary>
        public int GetLastInsertedId()
        {
            return (int)DBHelper.Count("SELECT COALESCE(MAX(permit_no), 0) FROM permit_details");
        }

        /// <summary>Sets a permit's state ("false" withdraws it).</summary>
        public void UpdatePermitStatus(Permit p)
        {
            DBHelper.Execute("UPDATE permit_details SET status = @s WHERE application_no = @a", "@s", p.Status, "@a", p.Permit_Application_No);
        }

        public void UpdatePStatus(Permit p)
        {
            UpdatePermitStatus(p);
        }

        /// <summary>The permits issued for the application (Permit_Application_No), latest first, or null.</summary>
        public List<Permit> GetPermitFees()
        {
            return DBHelper.List<Permit>(Select + "WHERE application_no = @a ORDER BY sno DESC", "@a", Permit_Application_No);
        }

        /// <summary>The permits not yet reported to the reports portal's register (table mis_olp), or null.</summary>
        public List<Permit> GetPDetails_RALRERIA()
        {
            return DBHelper.List<Permit>(Select + "WHERE application_no NOT IN (SELECT permit_application_no FROM mis_olp WHERE permit_application_no IS NOT NULL) ORDER BY sno");
        }

        /// <summary>The permits issued with their applications.</summary>
        public DataTable GetPermitDetails()
        {
            return DBHelper.Table("SELECT d.permit_no AS Permit_No, d.application_no AS Permit_Application_No, p.application_no AS Application_No, d.permit_date AS Permit_Date, d.transporter_name AS Transporter_Name, "
                + "p.route_from AS Route_From, p.route_to AS Route_To, p.status AS Status FROM permit_details d LEFT JOIN permit_apply p ON p.permit_app_no = d.application_no ORDER BY d.sno DESC");
        }

        /// <summary>The permits issued between two dates, in the columns of the data-mining screen.</summary>
        public DataTable GetPermitDetails_DMine(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT d.permit_no AS Permit_No, d.application_no AS Permit_Application_No, d.permit_date AS Permit_Date, d.permit_fee AS Permit_Fee, d.surcharge_fee AS Surcharge_Fee, "
                + "p.cargo_type AS Cargo_Type, (SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = d.application_no) AS Truck_No, "
                + "p.axle_configuration AS Axel_Configuration, p.total_height AS Total_Height, p.total_length AS Total_Length, p.total_width AS Total_Width, p.mass_weight AS Mass_Weight, p.total_weight AS Total_Weight, "
                + "p.cargo_details AS Cargo_Details, p.route_from AS Route_From, p.route_to AS Route_To, p.route_via AS Route_Via, p.cargoload AS CargoLoad, p.loadcat AS LoadCat, "
                + "COALESCE(t.transporter_name, t.contact_person) AS Applicant_Name, d.invoice_no AS Invoice_No, i.total_fee AS Invoice_Amount, d.receipt_no AS Rec_No, "
                + "(SELECT SUM(y.amount) FROM payment_table y WHERE y.application_no = d.application_no AND y.status = 'Passed') AS T_Amount "
                + "FROM permit_details d LEFT JOIN permit_apply p ON p.permit_app_no = d.application_no LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id "
                + "LEFT JOIN permit_invoice i ON i.sno = d.invoice_no WHERE d.permit_date >= @f AND d.permit_date < @t ORDER BY d.sno",
                "@f", from.Date, "@t", to.Date.AddDays(1));
        }
    }
}
