using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The fee per axle group for an axle overload range, from a date on (table overload_axle).</summary>
    public class OverloadAxel
    {
        /// <summary>
        /// Key set by the database; AddAxelOverload never sends it, so it is only filled by reads.
        /// </summary>
        public long Over_Charg_Sno { get; set; }
        public long Over_Weight_From { get; set; }
        public long Over_Weight_To { get; set; }
        public string Currency_Code { get; set; }
        public decimal Charge_Amount { get; set; }
        public decimal? Group1 { get; set; }
        public decimal? Group2 { get; set; }
        public decimal? Group3 { get; set; }
        public decimal? Group4 { get; set; }
        public int Group5 { get; set; }
        public int Group6 { get; set; }
        public int Group7 { get; set; }
        public int Group8 { get; set; }
        public DateTime Effective_Date { get; set; }
        public long AuditBy { get; set; }

        /// <summary>
        /// Writes the argument x, not this instance. audit_date comes from the database clock, not
        /// from the caller.
        /// </summary>
        public void AddAxelOverload(OverloadAxel x)
        {
            DBHelper.Execute("INSERT INTO overload_axle (over_weight_from, over_weight_to, currency_code, charge_amount, group1, group2, group3, group4, group5, group6, group7, group8, effective_date, audit_by, audit_date) VALUES (@over_weight_from, @over_weight_to, @currency_code, @charge_amount, @group1, @group2, @group3, @group4, @group5, @group6, @group7, @group8, @effective_date, @audit_by, NOW())", "@over_weight_from", x.Over_Weight_From, "@over_weight_to", x.Over_Weight_To, "@currency_code", x.Currency_Code, "@charge_amount", x.Charge_Amount, "@group1", x.Group1, "@group2", x.Group2, "@group3", x.Group3, "@group4", x.Group4, "@group5", x.Group5, "@group6", x.Group6, "@group7", x.Group7, "@group8", x.Group8, "@effective_date", x.Effective_Date, "@audit_by", x.AuditBy);
        }

        public void DeleteAxelOverload(int id)
        {
            DBHelper.Execute("DELETE FROM overload_axle WHERE over_charg_sno = @key", "@key", id);
        }

        public OverloadAxel EAxelOverload(int id)
        {
            // The aliases are the property names, so renaming a property needs its alias changed
            // too. AuditBy is not selected and stays 0 on the result.
            return DBHelper.One<OverloadAxel>("SELECT t.over_charg_sno AS `Over_Charg_Sno`, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.group1 AS `Group1`, t.group2 AS `Group2`, t.group3 AS `Group3`, t.group4 AS `Group4`, t.group5 AS `Group5`, t.group6 AS `Group6`, t.group7 AS `Group7`, t.group8 AS `Group8`, t.effective_date AS `Effective_Date` FROM overload_axle t WHERE t.over_charg_sno = @key", "@key", id);
        }

        public DataTable GetOverloadAxel()
        {
            return DBHelper.Table("SELECT t.over_charg_sno AS `Over_Charg_Sno`, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.group1 AS `Group1`, t.group2 AS `Group2`, t.group3 AS `Group3`, t.group4 AS `Group4`, t.group5 AS `Group5`, t.group6 AS `Group6`, t.group7 AS `Group7`, t.group8 AS `Group8`, t.effective_date AS `Effective_Date` FROM overload_axle t WHERE 1 = 1 ORDER BY t.over_charg_sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetOverloadAxel_Audit()
        {
            return DBHelper.Table("SELECT t.over_charg_sno AS `Over_Charg_Sno`, t.status_flag AS Status_Flag, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.group1 AS `Group1`, t.group2 AS `Group2`, t.group3 AS `Group3`, t.group4 AS `Group4`, t.group5 AS `Group5`, t.group6 AS `Group6`, t.group7 AS `Group7`, t.group8 AS `Group8`, t.effective_date AS `Effective_Date`, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM overload_axle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetOverloadAxel_Audit_Date(DateTime from, DateTime to)
        {
            // The upper bound is the day after "to", exclusive, so every time on that last day
            // counts; with from equal to to, the one whole day is returned. Times on both
            // arguments are dropped first.
            return DBHelper.Table("SELECT t.over_charg_sno AS `Over_Charg_Sno`, t.status_flag AS Status_Flag, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.group1 AS `Group1`, t.group2 AS `Group2`, t.group3 AS `Group3`, t.group4 AS `Group4`, t.group5 AS `Group5`, t.group6 AS `Group6`, t.group7 AS `Group7`, t.group8 AS `Group8`, t.effective_date AS `Effective_Date`, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM overload_axle_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>True when a range overlapping this one takes effect on the same date.</summary>
        public bool ValidateAxelOverload(int from, int to, DateTime effective)
        {
            // Two ranges overlap when each starts no later than the other ends. Bounds are
            // inclusive, so 100–200 and 200–300 overlap. Only rows taking effect on the same
            // calendar day count, so the same range with another date passes.
            return DBHelper.Exists("SELECT over_charg_sno FROM overload_axle WHERE over_weight_from <= @t AND over_weight_to >= @f AND DATE(effective_date) = @d", "@f", from, "@t", to, "@d", effective.Date);
        }

        /// <summary>The fees in force today for an axle overload, or null.</summary>
        public OverloadAxel AxelODWeight(long overload)
        {
            // BETWEEN is inclusive, so a weight of 200 matches a 100–200 row. Of the matching rows
            // already in effect, the latest effective_date wins; a row dated in the future is
            // ignored until its date arrives.
            return DBHelper.One<OverloadAxel>("SELECT * FROM overload_axle WHERE @w BETWEEN over_weight_from AND over_weight_to AND effective_date <= NOW() ORDER BY effective_date DESC LIMIT 1", "@w", overload);
        }
    }
}
