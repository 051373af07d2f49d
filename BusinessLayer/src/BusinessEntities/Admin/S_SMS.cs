using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>The SMS gateway settings (the password stored base64-encoded) (table sms_settings).</summary>
    public class S_SMS
    {
        public long SNO { get; set; }
        public string UserName { get; set; }
        public string PWD { get; set; }
        public string From_Address { get; set; }
        public string Mobile_Service { get; set; }

        public void AddSMS(S_SMS x)
        {
            // PWD is written exactly as given; no encoding happens here.
            DBHelper.Execute("INSERT INTO sms_settings (username, pwd, from_address, mobile_service) VALUES (@username, @pwd, @from_address, @mobile_service)", "@username", x.UserName, "@pwd", x.PWD, "@from_address", x.From_Address, "@mobile_service", x.Mobile_Service);
        }

        public void UpdateSMTP(S_SMS x)
        {
            // Every column is overwritten from x, so any field left unset on x replaces the stored
            // value, the password included.
            DBHelper.Execute("UPDATE sms_settings SET username = @username, pwd = @pwd, from_address = @from_address, mobile_service = @mobile_service WHERE sno = @key", "@username", x.UserName, "@pwd", x.PWD, "@from_address", x.From_Address, "@mobile_service", x.Mobile_Service, "@key", x.SNO);
        }

        public void DeleteSMS(long id)
        {
            // This removes the row outright; no history mark is set.
            DBHelper.Execute("DELETE FROM sms_settings WHERE sno = @key", "@key", id);
        }

        public S_SMS EditSMS(long id)
        {
            // Only the key is matched, so this finds rows in history too, unlike the lists.
            return DBHelper.One<S_SMS>("SELECT t.sno AS `SNO`, t.username AS `UserName`, t.pwd AS `PWD`, t.from_address AS `From_Address`, t.mobile_service AS `Mobile_Service` FROM sms_settings t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetSMSS()
        {
            // PWD comes back as stored, still encoded.
            return DBHelper.Table("SELECT t.sno AS `SNO`, t.username AS `UserName`, t.pwd AS `PWD`, t.from_address AS `From_Address`, t.mobile_service AS `Mobile_Service` FROM sms_settings t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno");
        }

        /// <summary>The value in force (the latest row not in history), or null.</summary>
        public S_SMS getSMSText()
        {
            // Ties go to the highest SNO, so adding a row makes it the one in force without
            // retiring the older one.
            return DBHelper.One<S_SMS>("SELECT t.sno AS `SNO`, t.username AS `UserName`, t.pwd AS `PWD`, t.from_address AS `From_Address`, t.mobile_service AS `Mobile_Service` FROM sms_settings t WHERE (t.history IS NULL OR t.history != 'yes') ORDER BY t.sno DESC LIMIT 1");
        }
    }
}
