using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The permit fee (an Amount) (table permit_fee).</summary>
    public class PermitAmount : Amount
    {
        public long Permit_Fee_SNO { get; set; }
        public long AuditBy { get; set; }

        public void AddFee(PermitAmount x)
        {
            DBHelper.Execute("INSERT INTO permit_fee (fee, audit_by, audit_date) VALUES (@fee, @audit_by, NOW())", "@fee", x.Fee, "@audit_by", x.AuditBy);
        }

        public void UpdateAmount(PermitAmount x)
        {
            DBHelper.Execute("UPDATE permit_fee SET fee = @fee, audit_by = @audit_by, audit_date = NOW() WHERE permit_fee_sno = @key", "@fee", x.Fee, "@audit_by", x.AuditBy, "@key", x.Permit_Fee_SNO);
        }

        /// <summary>Keeps the row as history (it stays for the audit trail and the applications that name it).</summary>
        public void UpdateAmtHist(PermitAmount x)
        {
            DBHelper.Execute("UPDATE permit_fee SET history = 'yes', audit_by = @audit_by, audit_date = NOW() WHERE permit_fee_sno = @key", "@audit_by", x.AuditBy, "@key", x.Permit_Fee_SNO);
        }

        public void DeleteFee(long id)
        {
            DBHelper.Execute("DELETE FROM permit_fee WHERE permit_fee_sno = @key", "@key", id);
        }

        public PermitAmount EditFee(long id)
        {
            return DBHelper.One<PermitAmount>("SELECT t.permit_fee_sno AS `Permit_Fee_SNO`, t.fee AS `Fee` FROM permit_fee t WHERE t.permit_fee_sno = @key", "@key", id);
        }

        public DataTable GetFees()
        {
            return DBHelper.Table("SELECT t.permit_fee_sno AS `Permit_Fee_SNO`, t.fee AS `Fee` FROM permit_fee t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.permit_fee_sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetFees_Audit()
        {
            return DBHelper.Table("SELECT t.permit_fee_sno AS `Permit_Fee_SNO`, t.status_flag AS Status_Flag, t.fee AS `Fee`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_fee_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetFees_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.permit_fee_sno AS `Permit_Fee_SNO`, t.status_flag AS Status_Flag, t.fee AS `Fee`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM permit_fee_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public PermitAmount GetVFee()
        {
            return DBHelper.One<PermitAmount>("SELECT t.permit_fee_sno AS `Permit_Fee_SNO`, t.fee AS `Fee` FROM permit_fee t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.permit_fee_sno DESC LIMIT 1");
        }
    }
}
