using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Employee
{
    /// <summary>
    /// The invoice of an application (table permit_invoice; Reports.cs reads it): fees in dollars, their
    /// total in local money at the central bank's rate (BOT) of Exchange_Date, the control number the
    /// payment gateway gives, and the date after which it expires.
    /// </summary>
    public class Invoice
    {
        public long SNO { get; set; }
        public string Permit_Application_No { get; set; }
        public long Permit_Fee { get; set; }
        public decimal Surcharge_Fee { get; set; }
        public decimal Total_Fee { get; set; }
        public long Total_Fee_Local { get; set; }
        public long Paid_Fee { get; set; }
        public decimal BOT { get; set; }
        public DateTime Exchange_Date { get; set; }
        public DateTime Submit_Date { get; set; }
        public DateTime Expired_Date { get; set; }
        public string Control_No { get; set; }
        public long AuditBy { get; set; }

        const string Select = "SELECT permit_app_no AS permit_application_no, permit_invoice.* FROM permit_invoice ";

        static object DateOrNull(DateTime d)
        {
            return d == DateTime.MinValue ? (object)null : d;
        }

        /// <summary>Raises an invoice (with the number the page chose, or the next one).</summary>
        public void AddInvoice(Invoice i)
        {
            DBHelper.Execute("INSERT INTO permit_invoice (sno, permit_app_no, permit_fee, surcharge_fee, total_fee, total_fee_local, paid_fee, bot, exchange_date, submit_date, expired_date, status, audit_by) "
                + "VALUES (NULLIF(@n, 0), @a, @pf, @sf, @tf, @tl, @paid, @bot, @ed, NOW(), @exp, 'Pending', @b)",
                "@n", i.SNO, "@a", i.Permit_Application_No, "@pf", i.Permit_Fee, "@sf", i.Surcharge_Fee, "@tf", i.Total_Fee, "@tl", i.Total_Fee_Local, "@paid", i.Paid_Fee,
                "@bot", i.BOT, "@ed", DateOrNull(i.Exchange_Date), "@exp", DateOrNull(i.Expired_Date), "@b", i.AuditBy);
        }

        /// <summary>The highest invoice number so far (0 when none).</summary>
        public int GetLastInsertedId()
        {
            return (int)DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM permit_invoice");
        }

        /// <summary>An application's latest invoice, or null.</summary>
        public Invoice GetIDetails(string permitApplicationNo)
        {
            return DBHelper.One<Invoice>(Select + "WHERE permit_app_no = @a ORDER BY sno DESC LIMIT 1", "@a", permitApplicationNo);
        }

        /// <summary>An application's invoice with its expiry date, or null.</summary>
        public Invoice GetIEDate(string permitApplicationNo)
        {
            return GetIDetails(permitApplicationNo);
        }

        /// <summary>An application's latest invoice that was not cancelled, or null.</summary>
        public Invoice GetIDetails_Approve(string permitApplicationNo)
        {
            return DBHelper.One<Invoice>(Select + "WHERE permit_app_no = @a AND (status IS NULL OR status != 'Cancelled') ORDER BY sno DESC LIMIT 1", "@a", permitApplicationNo);
        }

        /// <summary>An application's invoice to send to the payment gateway, or null.</summary>
        public Invoice GetIDetails_Service(string permitApplicationNo)
        {
            return GetIDetails_Approve(permitApplicationNo);
        }

        /// <summary>An application's invoice that has a control number, or null.</summary>
        public Invoice GetIDetails_Service_Control(string permitApplicationNo)
        {
            return DBHelper.One<Invoice>(Select + "WHERE permit_app_no = @a AND control_no IS NOT NULL AND control_no != '' ORDER BY sno DESC LIMIT 1", "@a", permitApplicationNo);
        }

        /// <summary>True when the application's invoice still waits for its control number.</summary>
        public bool ValidateCNTStatus(string permitApplicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_invoice WHERE permit_app_no = @a AND (control_no IS NULL OR control_no = '') AND (status IS NULL OR status != 'Cancelled')", "@a", permitApplicationNo);
        }

        /// <summary>True when the application's invoice has its control number.</summary>
        public bool ValidateInvoice(string permitApplicationNo)
        {
            return DBHelper.Exists("SELECT sno FROM permit_invoice WHERE permit_app_no = @a AND control_no IS NOT NULL AND control_no != ''", "@a", permitApplicationNo);
        }

        /// <summary>
        /// Stores the control number the payment gateway gave an application's bill on its invoice that still waits for one;
        /// the application then leaves "Waiting for Control No". False when the application has no invoice yet.
        /// </summary>
        public bool UpdateControlNo(string permitApplicationNo, string controlNo)
        {
            if (!DBHelper.Exists("SELECT sno FROM permit_invoice WHERE permit_app_no = @a", "@a", permitApplicationNo))
            {
                return false;
            }
            if (DBHelper.Execute("UPDATE permit_invoice SET control_no = @c WHERE permit_app_no = @a AND (control_no IS NULL OR control_no = '') "
                + "AND (status IS NULL OR status NOT IN ('Cancelled', 'Expired'))", "@c", controlNo, "@a", permitApplicationNo) > 0)
            {
                DBHelper.Execute("UPDATE permit_apply SET status = 'Approved for Payment' WHERE permit_app_no = @a AND status = 'Waiting for Control No'", "@a", permitApplicationNo);
            }
            return true;
        }

        const string Rows = "SELECT i.sno AS SNO, i.permit_app_no AS Permit_Application_No, COALESCE(t.transporter_name, t.contact_person) AS Transporter_Name, i.permit_fee AS Permit_Fee, "
            + "i.surcharge_fee AS Surcharge_Fee, i.total_fee AS Total_Fee, i.total_fee_local AS Total_Fee_Local, i.submit_date AS Submit_Date, i.expired_date AS Expired_Date, i.control_no AS Control_No, "
            + "i.status AS Status FROM permit_invoice i LEFT JOIN permit_apply p ON p.permit_app_no = i.permit_app_no LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id ";

        /// <summary>The invoices waiting for a control number.</summary>
        public DataTable GetControl()
        {
            return DBHelper.Table(Rows + "WHERE (i.control_no IS NULL OR i.control_no = '') AND (i.status IS NULL OR i.status NOT IN ('Cancelled', 'Expired')) ORDER BY i.sno");
        }

        /// <summary>Each change of an invoice (Status_Flag I, U or D), from the audit rows the triggers of permit_invoice write.</summary>
        const string AuditRows = "SELECT i.sno AS SNO, i.status_flag AS Status_Flag, i.permit_app_no AS Permit_Application_No, COALESCE(t.transporter_name, t.contact_person) AS Transporter_Name, i.permit_fee AS Permit_Fee, "
            + "i.surcharge_fee AS Surcharge_Fee, i.total_fee AS Total_Fee, i.submit_date AS Submit_Date, i.expired_date AS Expired_Date, i.control_no AS Control_No, i.status AS Status, i.changed_on AS Audit_Date "
            + "FROM permit_invoice_audit i LEFT JOIN permit_apply p ON p.permit_app_no = i.permit_app_no LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id ";

        public DataTable GetIDetails_Audit()
        {
            return DBHelper.Table(AuditRows + "ORDER BY i.changed_on DESC");
        }

        public DataTable GetIDetails_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table(AuditRows + "WHERE i.changed_on >= @f AND i.changed_on < @t ORDER BY i.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The invoices raised between two dates, in the columns of the data-mining screen.</summary>
        public DataTable GetIDetails_DMine(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT i.sno AS SNO, i.permit_app_no AS Permit_Application_No, i.permit_fee AS Permit_Fee, i.surcharge_fee AS Surcharge_Fee, i.total_fee AS Total_Fee, i.submit_date AS Submit_Date, "
                + "i.control_no AS Control_No, p.cargo_type AS Cargo_Type, (SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = i.permit_app_no) AS Truck_No, "
                + "p.axle_configuration AS Axel_Configuration, p.total_height AS Total_Height, p.total_length AS Total_Length, p.total_width AS Total_Width, p.mass_weight AS Mass_Weight, p.total_weight AS Total_Weight, "
                + "p.cargo_details AS Cargo_Details, p.route_from AS Route_From, p.route_to AS Route_To, p.route_via AS Route_Via, p.cargoload AS CargoLoad, p.loadcat AS LoadCat, "
                + "COALESCE(t.transporter_name, t.contact_person) AS Applicant_Name FROM permit_invoice i LEFT JOIN permit_apply p ON p.permit_app_no = i.permit_app_no "
                + "LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id WHERE i.submit_date >= @f AND i.submit_date < @t ORDER BY i.sno",
                "@f", from.Date, "@t", to.Date.AddDays(1));
        }
    

        /// <summary>
        /// Signs a message to the payment gateway (RSA with SHA-1) with the private key of the certificate
        /// whose subject names the system (certSubject): a .pfx file of the certificate folder (Web.config CertificatePath).
        /// </summary>
        public byte[] Sign(string text, string certSubject)
        {
            foreach (string file in Directory.GetFiles(ConfigurationManager.AppSettings["CertificatePath"], "*.pfx"))
            {
                X509Certificate2 cert = new X509Certificate2(file, string.Empty);
                if (cert.Subject.Contains("CN=" + certSubject) && cert.HasPrivateKey)
                {
                    RSA rsa = (RSA)cert.PrivateKey;
                    return rsa.SignData(Encoding.UTF8.GetBytes(text), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                }
            }
            throw new CryptographicException("No certificate with a private key for " + certSubject);
        }
}
}
