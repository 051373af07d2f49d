using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The mail server settings (the password stored base64-encoded) (table smtp_settings).</summary>
    public class S_SMTP
    {
        public long SNO { get; set; }
        public string SMTP_Address { get; set; }
        /// <summary>
        /// The port is kept as text, as the column holds it; no range is checked here.
        /// </summary>
        public string SMTP_Port { get; set; }
        public string From_Address { get; set; }
        public string SMTP_UName { get; set; }
        public string SMTP_Password { get; set; }
        /// <summary>
        /// This is text, not a bool; whatever the caller gives is stored.
        /// </summary>
        public string SSL_Enable { get; set; }
        public long AuditBy { get; set; }

        public void AddSMTP(S_SMTP x)
        {
            // audit_date takes the database server's clock, not the web server's.
            DBHelper.Execute("INSERT INTO smtp_settings (smtp_address, smtp_port, from_address, smtp_uname, smtp_password, ssl_enable, audit_by, audit_date) VALUES (@smtp_address, @smtp_port, @from_address, @smtp_uname, @smtp_password, @ssl_enable, @audit_by, NOW())", "@smtp_address", x.SMTP_Address, "@smtp_port", x.SMTP_Port, "@from_address", x.From_Address, "@smtp_uname", x.SMTP_UName, "@smtp_password", x.SMTP_Password, "@ssl_enable", x.SSL_Enable, "@audit_by", x.AuditBy);
        }

        public void UpdateSMTP(S_SMTP x)
        {
            // Every column is overwritten from x, so the password must be set on x even when only
            // another field changes.
            DBHelper.Execute("UPDATE smtp_settings SET smtp_address = @smtp_address, smtp_port = @smtp_port, from_address = @from_address, smtp_uname = @smtp_uname, smtp_password = @smtp_password, ssl_enable = @ssl_enable, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@smtp_address", x.SMTP_Address, "@smtp_port", x.SMTP_Port, "@from_address", x.From_Address, "@smtp_uname", x.SMTP_UName, "@smtp_password", x.SMTP_Password, "@ssl_enable", x.SSL_Enable, "@audit_by", x.AuditBy, "@key", x.SNO);
        }

        public void DeleteSMTP(long id)
        {
            // This removes the row outright; the audit rows record it with Status_Flag D.
            DBHelper.Execute("DELETE FROM smtp_settings WHERE sno = @key", "@key", id);
        }

        public S_SMTP EditSMTP(long id)
        {
            // Only the key is matched, so rows in history are found too.
            return DBHelper.One<S_SMTP>("SELECT t.sno AS `SNO`, t.smtp_address AS `SMTP_Address`, t.smtp_port AS `SMTP_Port`, t.from_address AS `From_Address`, t.smtp_uname AS `SMTP_UName`, t.smtp_password AS `SMTP_Password`, t.ssl_enable AS `SSL_Enable` FROM smtp_settings t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetSMTPS()
        {
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.smtp_address AS `SMTP_Address`, t.smtp_port AS `SMTP_Port`, t.from_address AS `From_Address`, t.smtp_uname AS `SMTP_UName`, t.smtp_password AS `SMTP_Password`, t.ssl_enable AS `SSL_Enable` FROM smtp_settings t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>Each change of a row (Status_Flag I, U or D), with who made it and when (the table's audit rows, written by its triggers).</summary>
        public DataTable GetSMTPS_Audit()
        {
            // The password is left out of the audit list. Audit_Name falls back to 'Admin' when
            // audit_by matches no emp_details row.
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.smtp_address AS `SMTP_Address`, t.smtp_port AS `SMTP_Port`, t.from_address AS `From_Address`, t.smtp_uname AS `SMTP_UName`, t.ssl_enable AS `SSL_Enable`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM smtp_settings_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by ORDER BY t.changed_on DESC");
        }

        /// <summary>As the audit list, for the changes between two dates (whole days).</summary>
        public DataTable GetSMTPS_Audit_Date(DateTime from, DateTime to)
        {
            // Both ends are whole days. From 3 Mar to 5 Mar covers everything before 6 Mar 00:00.
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.status_flag AS Status_Flag, t.smtp_address AS `SMTP_Address`, t.smtp_port AS `SMTP_Port`, t.from_address AS `From_Address`, t.smtp_uname AS `SMTP_UName`, t.ssl_enable AS `SSL_Enable`, t.history AS History, t.changed_on AS Audit_Date, COALESCE(e.full_name, 'Admin') AS Audit_Name FROM smtp_settings_audit t LEFT JOIN emp_details e ON e.emp_details_id = t.audit_by WHERE t.changed_on >= @f AND t.changed_on < @t ORDER BY t.changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public S_SMTP getSMTPText()
        {
            // Ties go to the highest SNO, so adding a row supersedes the older one without marking
            // it as history.
            return DBHelper.One<S_SMTP>("SELECT t.sno AS `SNO`, t.smtp_address AS `SMTP_Address`, t.smtp_port AS `SMTP_Port`, t.from_address AS `From_Address`, t.smtp_uname AS `SMTP_UName`, t.smtp_password AS `SMTP_Password`, t.ssl_enable AS `SSL_Enable` FROM smtp_settings t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
