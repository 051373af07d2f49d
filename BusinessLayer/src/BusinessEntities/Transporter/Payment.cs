using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>
    /// A payment of an application's invoice (table payment_table; Reports.cs reads it, Status "Passed" when
    /// paid) and the payment requests sent to the payment gateway by control number (table payment_service).
    /// </summary>
    public class Payment
    {
        public long Payment_SNO { get; set; }
        public string Application_No { get; set; }
        public string Payment_Type { get; set; }
        public string Currency { get; set; }
        public long Amount { get; set; }
        public string Payment_Trans_No { get; set; }
        public string Receipt_No { get; set; }
        public DateTime Payment_Date { get; set; }
        public string Control_Num { get; set; }
        public string Message { get; set; }
        public string Batch_No { get; set; }
        public string Authorize_Id { get; set; }
        public string Secure_Hash { get; set; }
        public string Response_Code { get; set; }
        public string Merchant { get; set; }
        public string Card { get; set; }
        public string Token { get; set; }
        public string Status { get; set; }
        public string Response { get; set; }
        public string SP_Code { get; set; }
        public long Bill_Amount { get; set; }
        public decimal BOT { get; set; }
        public long AuditBy { get; set; }

        /// <summary>Records the card gateway's answer to a payment.</summary>
        public void AddPayment(Payment p)
        {
            DBHelper.Execute("INSERT INTO payment_table (payment_sno, application_no, payment_type, currency, amount, payment_trans_no, receipt_no, payment_date, control_num, message, batch_no, authorize_id, "
                + "secure_hash, response_code, merchant, card, token, status, response, bot, audit_by) VALUES (NULLIF(@n, 0), @a, @pt, @cu, @am, @tr, @r, NOW(), @cn, @m, @b, @au, @h, @rc, @me, @ca, @to, @s, @re, @bot, @by)",
                "@n", p.Payment_SNO, "@a", p.Application_No, "@pt", p.Payment_Type, "@cu", p.Currency, "@am", p.Amount, "@tr", p.Payment_Trans_No, "@r", p.Receipt_No, "@cn", p.Control_Num,
                "@m", p.Message, "@b", p.Batch_No, "@au", p.Authorize_Id, "@h", p.Secure_Hash, "@rc", p.Response_Code, "@me", p.Merchant, "@ca", p.Card, "@to", p.Token, "@s", p.Status,
                "@re", p.Response, "@bot", p.BOT, "@by", p.AuditBy);
        }

        /// <summary>The highest payment number so far (0 when none).</summary>
        public int GetLastInsertedId()
        {
            return (int)DBHelper.Count("SELECT COALESCE(MAX(payment_sno), 0) FROM payment_table");
        }

        /// <summary>Records a payment request sent to the gateway for a control number.</summary>
        public void AddPayment_Service_Check(Payment p)
        {
            DBHelper.Execute("INSERT INTO payment_service (payment_sno, application_no, payment_trans_no, control_num, bill_amount, audit_date) VALUES (NULLIF(@n, 0), @a, @t, @c, @b, NOW())",
                "@n", p.Payment_SNO, "@a", p.Application_No, "@t", p.Payment_Trans_No, "@c", p.Control_Num, "@b", p.Bill_Amount);
        }

        /// <summary>The highest payment request number so far (0 when none).</summary>
        public int GetLastInsertedId2()
        {
            return (int)DBHelper.Count("SELECT COALESCE(MAX(payment_sno), 0) FROM payment_service");
        }

        /// <summary>Records the gateway's answer to a payment request (found by its transaction number).</summary>
        public void UpdatePaymentStatus(Payment p)
        {
            DBHelper.Execute("UPDATE payment_service SET status = @s, authorize_id = @au, card = @c, sp_code = @sp, response = @r, control_num = COALESCE(@cn, control_num) WHERE payment_trans_no = @t",
                "@s", p.Status, "@au", p.Authorize_Id, "@c", p.Card, "@sp", p.SP_Code, "@r", p.Response, "@cn", p.Control_Num, "@t", p.Payment_Trans_No);
        }

        /// <summary>True when a payment request was made for the control number.</summary>
        public bool ValidateCNT(string controlNo)
        {
            return DBHelper.Exists("SELECT payment_sno FROM payment_service WHERE control_num = @c", "@c", controlNo);
        }

        /// <summary>True when a payment request still waits for the gateway's answer.</summary>
        public bool ValidateCNT_Status()
        {
            return DBHelper.Exists("SELECT payment_sno FROM payment_service WHERE status IS NULL");
        }

        /// <summary>The latest payment request for a control number (Amount is its bill), or null.</summary>
        public Payment GetPayment_Check(string controlNo)
        {
            return DBHelper.One<Payment>("SELECT payment_sno, application_no, payment_trans_no, control_num, bill_amount, bill_amount AS amount, status, response FROM payment_service WHERE control_num = @c ORDER BY payment_sno DESC LIMIT 1", "@c", controlNo);
        }

        /// <summary>An application's latest payment, or null.</summary>
        public Payment GetPAppDetails(string applicationNo)
        {
            return DBHelper.One<Payment>("SELECT * FROM payment_table WHERE application_no = @a ORDER BY payment_sno DESC LIMIT 1", "@a", applicationNo);
        }

        /// <summary>An application's latest passed payment, or null.</summary>
        public Payment GetPAppDetails_Approve(string applicationNo)
        {
            return DBHelper.One<Payment>("SELECT * FROM payment_table WHERE application_no = @a AND status = 'Passed' ORDER BY payment_sno DESC LIMIT 1", "@a", applicationNo);
        }

        /// <summary>The exchange rate (BOT) used for an application's latest payment, or null.</summary>
        public Payment GetDC(string applicationNo)
        {
            return GetPAppDetails(applicationNo);
        }

        /// <summary>An application's payments, or null.</summary>
        public List<Payment> GetPaymentAppDetails(string applicationNo)
        {
            return DBHelper.List<Payment>("SELECT * FROM payment_table WHERE application_no = @a ORDER BY payment_sno", "@a", applicationNo);
        }

        /// <summary>One payment by its number, or null.</summary>
        public Payment GetPaymentDetails(int paymentSno)
        {
            return DBHelper.One<Payment>("SELECT * FROM payment_table WHERE payment_sno = @n", "@n", paymentSno);
        }

        /// <summary>True when the application has a passed payment.</summary>
        public bool ValidateAppno(string applicationNo)
        {
            return DBHelper.Exists("SELECT payment_sno FROM payment_table WHERE application_no = @a AND status = 'Passed'", "@a", applicationNo);
        }

        /// <summary>True when the application has any payment recorded.</summary>
        public bool ValidateAppno_Status(string applicationNo)
        {
            return DBHelper.Exists("SELECT payment_sno FROM payment_table WHERE application_no = @a", "@a", applicationNo);
        }

        /// <summary>Each change of a payment (Status_Flag I, U or D), from the audit rows the triggers of payment_table write.</summary>
        const string AuditRows = "SELECT y.payment_sno AS Payment_SNO, y.status_flag AS Status_Flag, y.payment_trans_no AS Payment_Trans_No, y.receipt_no AS Receipt_No, y.control_num AS Control_Num, y.application_no AS Application_No, "
            + "y.payment_type AS Payment_Type, y.amount AS Amount, y.payment_date AS Payment_Date, y.status AS Status, y.pay_name AS Pay_Name, y.changed_on AS Audit_Date FROM payment_table_audit y ";

        public DataTable GetPaymentDetails_Audit()
        {
            return DBHelper.Table(AuditRows + "ORDER BY y.changed_on DESC");
        }

        public DataTable GetPaymentDetails_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table(AuditRows + "WHERE y.changed_on >= @f AND y.changed_on < @t ORDER BY y.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The payments made between two dates, in the columns of the data-mining screen.</summary>
        public DataTable GetPaymentDetails_DMine(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT y.payment_sno AS Payment_SNO, y.application_no AS Application_No, y.payment_trans_no AS Payment_Trans_No, y.receipt_no AS Receipt_No, y.payment_date AS Payment_Date, "
                + "y.control_num AS Control_Num, y.pay_name AS Pay_Name, y.pay_email AS Pay_Email, y.cell_num AS Cell_Num, p.cargo_type AS Cargo_Type, "
                + "(SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = y.application_no) AS Truck_No, "
                + "p.axle_configuration AS Axel_Configuration, p.total_height AS Total_Height, p.total_length AS Total_Length, p.total_width AS Total_Width, p.mass_weight AS Mass_Weight, p.total_weight AS Total_Weight, "
                + "p.cargo_details AS Cargo_Details, p.route_from AS Route_From, p.route_to AS Route_To, p.route_via AS Route_Via, p.cargoload AS CargoLoad, p.loadcat AS LoadCat, "
                + "COALESCE(t.transporter_name, t.contact_person) AS Applicant_Name, i.sno AS Invoice_No, i.total_fee AS Invoice_Amount FROM payment_table y "
                + "LEFT JOIN permit_apply p ON p.permit_app_no = y.application_no LEFT JOIN transporter_reg t ON t.transporter_id = p.transporter_id "
                + "LEFT JOIN permit_invoice i ON i.sno = (SELECT MAX(x.sno) FROM permit_invoice x WHERE x.permit_app_no = y.application_no) WHERE y.payment_date >= @f AND y.payment_date < @t ORDER BY y.payment_sno",
                "@f", from.Date, "@t", to.Date.AddDays(1));
        }
    }
}
