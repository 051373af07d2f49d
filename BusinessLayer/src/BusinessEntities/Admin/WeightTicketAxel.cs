using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// The axles of a weight ticket (table weight_ticket_axel: actual and allowed weight, overload and its fee;
    /// Adjusted_Weight is the axle overload fee row charged) and the ticket's total surcharge (table
    /// weight_ticket_surcharge).
    /// </summary>
    public class WeightTicketAxel
    {
        public long Weight_Ticket_SNo { get; set; }
        public string Axel_No { get; set; }
        public long Axel_Actual_Weight { get; set; }
        public long Axel_Allowed_Weight { get; set; }
        public string Axle_Space { get; set; }
        public long Overload_Weight { get; set; }
        public long Adjusted_Weight { get; set; }
        public decimal Fees { get; set; }
        public int Axel_Surcharge_Amount { get; set; }
        public long Surcharge_Rate { get; set; }
        public decimal Surcharge { get; set; }
        public decimal Axel_GVM_Surcharge { get; set; }
        public string Surcharge_Type { get; set; }

        /// <summary>The total surcharge of a ticket as GetTotalSurcharge gives it (0 when it has none), for the pages that read it as an amount.</summary>
        public static implicit operator decimal(WeightTicketAxel a)
        {
            return a == null ? 0 : a.Surcharge;
        }

        public void AddWeightAxel(WeightTicketAxel a)
        {
            DBHelper.Execute("INSERT INTO weight_ticket_axel (weight_ticket_sno, axel_no, axel_actual_weight, axel_allowed_weight, axle_space, overload_weight, adjusted_weight, fees, axel_surcharge_amount, surcharge_rate) "
                + "VALUES (@t, @n, @aw, @al, @sp, @ow, @adj, @f, @sa, @sr)",
                "@t", a.Weight_Ticket_SNo, "@n", a.Axel_No, "@aw", a.Axel_Actual_Weight, "@al", a.Axel_Allowed_Weight, "@sp", a.Axle_Space, "@ow", a.Overload_Weight, "@adj", a.Adjusted_Weight,
                "@f", a.Fees, "@sa", a.Axel_Surcharge_Amount, "@sr", a.Surcharge_Rate);
        }

        /// <summary>Records the ticket's total surcharge (axles and gross mass).</summary>
        public void AxelSurcharge(WeightTicketAxel a)
        {
            DBHelper.Execute("INSERT INTO weight_ticket_surcharge (weight_ticket_sno, surcharge, axel_gvm_surcharge, surcharge_type) VALUES (@t, @s, @g, @ty)",
                "@t", a.Weight_Ticket_SNo, "@s", a.Surcharge, "@g", a.Axel_GVM_Surcharge, "@ty", a.Surcharge_Type);
        }

        public void DeleteAxel(long ticket)
        {
            DBHelper.Execute("DELETE FROM weight_ticket_axel WHERE weight_ticket_sno = @t", "@t", ticket);
        }

        public void DeleteAxelSurcharge(long ticket)
        {
            DBHelper.Execute("DELETE FROM weight_ticket_surcharge WHERE weight_ticket_sno = @t", "@t", ticket);
        }

        /// <summary>The ticket's total surcharge, or null.</summary>
        public WeightTicketAxel GetTotalSurcharge(long ticket)
        {
            return DBHelper.One<WeightTicketAxel>("SELECT * FROM weight_ticket_surcharge WHERE weight_ticket_sno = @t ORDER BY sno DESC LIMIT 1", "@t", ticket);
        }

        /// <summary>The surcharge rate in force (Surcharge_Rate), or null.</summary>
        public WeightTicketAxel GetSurchargeRate()
        {
            return DBHelper.One<WeightTicketAxel>("SELECT s_surcharge AS surcharge_rate FROM surcharge WHERE history IS NULL OR history != 'yes' ORDER BY sno DESC LIMIT 1");
        }

        const string Axles = "SELECT a.* FROM weight_ticket_axel a JOIN weight_ticket_gvm g ON g.weight_ticket_sno = a.weight_ticket_sno WHERE g.permit_app_no = @a ORDER BY a.sno";

        /// <summary>The axles of an application's ticket.</summary>
        public List<WeightTicketAxel> CheckPDetails(string permitApplicationNo)
        {
            return DBHelper.ListOrEmpty<WeightTicketAxel>(Axles, "@a", permitApplicationNo);
        }

        public DataTable GetAxels(string permitApplicationNo)
        {
            return DBHelper.Table(Axles, "@a", permitApplicationNo);
        }

        /// <summary>True when an axle was charged with this axle overload fee row.</summary>
        public bool ValidateAxel(long overloadRow)
        {
            return DBHelper.Exists("SELECT sno FROM weight_ticket_axel WHERE adjusted_weight = @o", "@o", overloadRow);
        }
    }
}
