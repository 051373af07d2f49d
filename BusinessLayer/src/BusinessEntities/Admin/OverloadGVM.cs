using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The fee for a gross vehicle mass overload range, from a date on (table overload_gvm).</summary>
    public class OverloadGVM
    {
        public long Over_Gvm_Charg_Sno { get; set; }
        public long Over_Weight_From { get; set; }
        public long Over_Weight_To { get; set; }
        public string Currency_Code { get; set; }
        public decimal Charge_Amount { get; set; }
        public DateTime Effective_Date { get; set; }
        public long AuditBy { get; set; }

        public void AddGVMOverload(OverloadGVM x)
        {
            DBHelper.Execute("INSERT INTO overload_gvm (over_weight_from, over_weight_to, currency_code, charge_amount, effective_date, audit_by, audit_date) VALUES (@over_weight_from, @over_weight_to, @currency_code, @charge_amount, @effective_date, @audit_by, NOW())", "@over_weight_from", x.Over_Weight_From, "@over_weight_to", x.Over_Weight_To, "@currency_code", x.Currency_Code, "@charge_amount", x.Charge_Amount, "@effective_date", x.Effective_Date, "@audit_by", x.AuditBy);
        }

        public void DeleteGVMOverload(int id)
        {
            DBHelper.Execute("DELETE FROM overload_gvm WHERE over_gvm_charg_sno = @key", "@key", id);
        }

        public OverloadGVM EGVMOverload(int id)
        {
            return DBHelper.One<OverloadGVM>("SELECT t.over_gvm_charg_sno AS `Over_Gvm_Charg_Sno`, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.effective_date AS `Effective_Date` FROM overload_gvm t WHERE t.over_gvm_charg_sno = @key", "@key", id);
        }

        public DataTable GetOverloadGVM()
        {
            return DBHelper.Table("SELECT t.over_gvm_charg_sno AS `Over_Gvm_Charg_Sno`, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.effective_date AS `Effective_Date` FROM overload_gvm t WHERE 1 = 1 ORDER BY t.over_gvm_charg_sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetOverloadGVM_Audit()
        {
            return DBHelper.Table("SELECT t.over_gvm_charg_sno AS `Over_Gvm_Charg_Sno`, t.status_flag AS Status_Flag, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.effective_date AS `Effective_Date`, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM overload_gvm_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetOverloadGVM_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.over_gvm_charg_sno AS `Over_Gvm_Charg_Sno`, t.status_flag AS Status_Flag, t.over_weight_from AS `Over_Weight_From`, t.over_weight_to AS `Over_Weight_To`, t.currency_code AS `Currency_Code`, t.charge_amount AS `Charge_Amount`, t.effective_date AS `Effective_Date`, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM overload_gvm_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>True when a range overlapping this one takes effect on the same date.</summary>
        public bool ValidateGVMOverload(int from, int to, DateTime effective)
        {
            return DBHelper.Exists("SELECT over_gvm_charg_sno FROM overload_gvm WHERE over_weight_from <= @t AND over_weight_to >= @f AND DATE(effective_date) = @d", "@f", from, "@t", to, "@d", effective.Date);
        }

        /// <summary>The fee in force today for a gross-mass overload, or null.</summary>
        public OverloadGVM GVMODWeight(long overload)
        {
            return DBHelper.One<OverloadGVM>("SELECT * FROM overload_gvm WHERE @w BETWEEN over_weight_from AND over_weight_to AND effective_date <= NOW() ORDER BY effective_date DESC LIMIT 1", "@w", overload);
        }
    }
}
