using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The SMS text of a work-flow step (Flow_ID) (table sms_text).</summary>
    public class SText
    {
        public long SNO { get; set; }
        public string Flow_ID { get; set; }
        public string E_Text { get; set; }
        public long AuditBy { get; set; }

        public void AddSText(SText x)
        {
            DBHelper.Execute("INSERT INTO sms_text (flow_id, e_text, audit_by, audit_date) VALUES (@flow_id, @e_text, @audit_by, NOW())", "@flow_id", x.Flow_ID, "@e_text", x.E_Text, "@audit_by", x.AuditBy);
        }

        /// <summary>Changes the text of the work-flow step (the pages give the step, not the row).</summary>
        public void UpdateSText(SText x)
        {
            DBHelper.Execute("UPDATE sms_text SET e_text = @e_text, audit_by = @audit_by, audit_date = NOW() WHERE flow_id = @flow_id AND (history IS NULL OR history != 'yes')", "@e_text", x.E_Text, "@audit_by", x.AuditBy, "@flow_id", x.Flow_ID);
        }

        public void DeleteSText(long id)
        {
            DBHelper.Execute("DELETE FROM sms_text WHERE sno = @key", "@key", id);
        }

        public SText EditSMSText(long id)
        {
            return DBHelper.One<SText>("SELECT t.sno AS `SNO`, t.flow_id AS `Flow_ID`, t.e_text AS `E_Text` FROM sms_text t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetSTexts()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.flow_id AS `Flow_ID`, t.e_text AS `E_Text` FROM sms_text t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetSTexts_Audit()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.flow_id AS `Flow_ID`, t.e_text AS `E_Text`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM sms_text_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetSTexts_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.flow_id AS `Flow_ID`, t.e_text AS `E_Text`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM sms_text_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public SText getSText()
        {
            return DBHelper.One<SText>("SELECT t.sno AS `SNO`, t.flow_id AS `Flow_ID`, t.e_text AS `E_Text` FROM sms_text t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }

        public bool ValidateSMSText(string flowId)
        {
            return DBHelper.Exists("SELECT t.sno FROM sms_text t WHERE t.flow_id = @v0 AND (t.history IS NULL OR t.history != 'yes')", "@v0", flowId);
        }

        /// <summary>The SMS text of a work-flow step, or null.</summary>
        public SText GetSMST(string flowId)
        {
            return DBHelper.One<SText>("SELECT sno AS SNO, flow_id AS Flow_ID, e_text AS E_Text FROM sms_text WHERE flow_id = @f AND (history IS NULL OR history != 'yes') ORDER BY sno DESC LIMIT 1", "@f", flowId);
        }
    }
}
