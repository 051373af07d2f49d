using System;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// An application's weight ticket (table weight_ticket_gvm): its gross mass against the allowed one,
    /// the overload fee, and the ids of the setup rows in force for it (PFee permit fee, PSurcharge surcharge,
    /// PDays permit validity, IEDays invoice validity, TANESCO height, the SMTP and message texts), which the
    /// setup screens check before they change a row in use.
    /// </summary>
    public class WeightTicketGVM
    {
        public long Weight_Ticket_SNo { get; set; }
        public string Permit_Application_No { get; set; }
        public string Axel_Configuration { get; set; }
        public string Cargo_Details { get; set; }
        public string Route_From { get; set; }
        public string Route_To { get; set; }
        public string Route_Via { get; set; }
        public string Transporter_Name { get; set; }
        public string Driver { get; set; }
        public long GVM_Actual_Weight { get; set; }
        public long GVM_Allowed_Weight { get; set; }
        public long Overload_GVM_Weight { get; set; }
        public decimal Overload_GVM_Fee { get; set; }
        public long GVM_Surcharge_Amount { get; set; }
        public long Permit_Fee { get; set; }
        public long PFee { get; set; }
        public long PSurcharge { get; set; }
        public long PDays { get; set; }
        public long IEDays { get; set; }
        public int TANESCO { get; set; }
        public long SMTP { get; set; }
        public long EText { get; set; }
        public long SText { get; set; }

        const string Current = "(history IS NULL OR history != 'yes') ORDER BY {0} DESC LIMIT 1";

        /// <summary>Files the ticket; gives its number.</summary>
        public long AddWeightGVM(WeightTicketGVM w)
        {
            return DBHelper.Insert("INSERT INTO weight_ticket_gvm (permit_app_no, axel_configuration, cargo_details, route_from, route_to, route_via, transporter_name, driver, gvm_actual_weight, gvm_allowed_weight, "
                + "overload_gvm_weight, overload_gvm_fee, gvm_surcharge_amount, pfee, psurcharge, pdays, iedays, tanesco, smtp, etext, stext) "
                + "VALUES (@a, @ac, @cd, @rf, @rt, @rv, @tn, @dr, @gaw, @gal, @ow, @of, @gs, @pf, @ps, @pd, @ie, @ta, @sm, @et, @st)",
                "@a", w.Permit_Application_No, "@ac", w.Axel_Configuration, "@cd", w.Cargo_Details, "@rf", w.Route_From, "@rt", w.Route_To, "@rv", w.Route_Via, "@tn", w.Transporter_Name,
                "@dr", w.Driver, "@gaw", w.GVM_Actual_Weight, "@gal", w.GVM_Allowed_Weight, "@ow", w.Overload_GVM_Weight, "@of", w.Overload_GVM_Fee, "@gs", w.GVM_Surcharge_Amount,
                "@pf", w.PFee, "@ps", w.PSurcharge, "@pd", w.PDays, "@ie", w.IEDays, "@ta", w.TANESCO, "@sm", w.SMTP, "@et", w.EText, "@st", w.SText);
        }

        public void DeleteGVM(string permitApplicationNo)
        {
            DBHelper.Execute("DELETE FROM weight_ticket_gvm WHERE permit_app_no = @a", "@a", permitApplicationNo);
        }

        /// <summary>An application's ticket, or null.</summary>
        public WeightTicketGVM GetWeightNo(string permitApplicationNo)
        {
            return DBHelper.One<WeightTicketGVM>("SELECT permit_app_no AS permit_application_no, weight_ticket_gvm.* FROM weight_ticket_gvm WHERE permit_app_no = @a ORDER BY weight_ticket_sno DESC LIMIT 1", "@a", permitApplicationNo);
        }

        /// <summary>The setup rows recorded for an application (PDays, PFee, PSurcharge, IEDays ...), or null.</summary>
        public WeightTicketGVM GetDFHS(string permitApplicationNo)
        {
            return GetWeightNo(permitApplicationNo);
        }

        /// <summary>The permit fee in force (Permit_Fee, and its row as PFee), or null.</summary>
        public WeightTicketGVM GetPFee()
        {
            return DBHelper.One<WeightTicketGVM>("SELECT permit_fee_sno AS pfee, fee AS permit_fee FROM permit_fee WHERE " + string.Format(Current, "permit_fee_sno"));
        }

        /// <summary>Records the permit fee and surcharge in force on the application's ticket.</summary>
        public void UpdateFeeSur(WeightTicketGVM w)
        {
            DBHelper.Execute("UPDATE weight_ticket_gvm SET pfee = (SELECT permit_fee_sno FROM permit_fee WHERE " + string.Format(Current, "permit_fee_sno") + "), "
                + "psurcharge = (SELECT sno FROM surcharge WHERE " + string.Format(Current, "sno") + ") WHERE permit_app_no = @a", "@a", w.Permit_Application_No);
        }

        /// <summary>Records the permit validity in force on the application's ticket.</summary>
        public void UpdateDays(WeightTicketGVM w)
        {
            DBHelper.Execute("UPDATE weight_ticket_gvm SET pdays = (SELECT sno FROM permit_days WHERE " + string.Format(Current, "sno") + ") WHERE permit_app_no = @a", "@a", w.Permit_Application_No);
        }

        /// <summary>Records the invoice validity in force on the application's ticket.</summary>
        public void UpdateInvoiceDays(WeightTicketGVM w)
        {
            DBHelper.Execute("UPDATE weight_ticket_gvm SET iedays = (SELECT sno FROM invoice_days WHERE " + string.Format(Current, "sno") + ") WHERE permit_app_no = @a", "@a", w.Permit_Application_No);
        }

        static bool InUse(string column, long id)
        {
            return DBHelper.Exists("SELECT weight_ticket_sno FROM weight_ticket_gvm WHERE " + column + " = @id", "@id", id);
        }

        /// <summary>True when a ticket was made with this permit fee row.</summary>
        public bool ValidatePFee(long id) { return InUse("pfee", id); }

        public bool ValidateSurcharge(long id) { return InUse("psurcharge", id); }

        public bool ValidatePDays(long id) { return InUse("pdays", id); }

        public bool ValidateIEDays(long id) { return InUse("iedays", id); }

        public bool ValidateTanesco(long id) { return InUse("tanesco", id); }

        /// <summary>True when a ticket was made with this height limit (the admin's height setup).</summary>
        public bool ValidateZallalin(long id) { return InUse("tanesco", id); }

        public bool ValidateEText(long id) { return InUse("etext", id); }

        public bool ValidateSText(long id) { return InUse("stext", id); }

        /// <summary>True when a ticket was charged with this gross-mass overload fee row.</summary>
        public bool ValidateGVMOverload(long id) { return InUse("gvm_surcharge_amount", id); }

        /// <summary>An application's ticket for display.</summary>
        public DataTable GetGVM(string permitApplicationNo)
        {
            return DBHelper.Table("SELECT weight_ticket_sno AS Weight_Ticket_SNo, permit_app_no AS Permit_Application_No, axel_configuration AS Axel_Configuration, gvm_actual_weight AS GVM_Actual_Weight, "
                + "gvm_allowed_weight AS GVM_Allowed_Weight, overload_gvm_weight AS Overload_GVM_Weight, overload_gvm_fee AS Overload_GVM_Fee, gvm_surcharge_amount AS GVM_Surcharge_Amount FROM weight_ticket_gvm WHERE permit_app_no = @a", "@a", permitApplicationNo);
        }

        /// <summary>The tickets and their axles of the applications filed between two dates, in the columns of the data-mining screen.</summary>
        public DataTable GetGVM_DMine(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT g.permit_app_no AS Permit_Application_No, g.axel_configuration AS Axel_Configuration, g.cargo_details AS Cargo_Details, g.route_from AS Route_From, g.route_to AS Route_To, "
                + "g.route_via AS Route_Via, (SELECT GROUP_CONCAT(v.registration_no ORDER BY v.sno SEPARATOR '/') FROM permit_vehicle_details v WHERE v.permit_app_no = g.permit_app_no) AS Truck_No, "
                + "g.gvm_actual_weight AS GVM_Actual_Weight, g.gvm_allowed_weight AS GVM_Allowed_Weight, g.overload_gvm_weight AS Overload_GVM_Weight, g.overload_gvm_fee AS Overload_GVM_Fee, "
                + "g.gvm_surcharge_amount AS GVM_Surcharge_Amount, a.axel_no AS Axel_No, a.axel_actual_weight AS Axel_Actual_Weight, a.axel_allowed_weight AS Axel_Allowed_Weight, "
                + "a.overload_weight AS Overload_Weight, a.fees AS Fees, a.axel_surcharge_amount AS Axel_Surcharge_Amount FROM weight_ticket_gvm g JOIN permit_apply p ON p.permit_app_no = g.permit_app_no "
                + "LEFT JOIN weight_ticket_axel a ON a.weight_ticket_sno = g.weight_ticket_sno WHERE p.posted_date >= @f AND p.posted_date < @t ORDER BY g.weight_ticket_sno, a.sno",
                "@f", from.Date, "@t", to.Date.AddDays(1));
        }
    }
}
