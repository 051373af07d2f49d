using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Transporter
{
    /// <summary>
    /// A transporter's account (table transporter_reg): sign-in, the "already signed in" flag, the
    /// failed-attempt lockout and the chosen language (kept in Veh_Reg_No).
    /// </summary>
    public class Registration
    {
        public long Transporter_ID { get; set; }
        public string Trans_Comp_Reg_No { get; set; }
        public string Transporter_Name { get; set; }
        public string Transporter_Type { get; set; }
        public string Contact_Person { get; set; }
        public string Designation { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Pobox { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string ISD_Code { get; set; }
        public string Contact_Per_Home { get; set; }
        public string Mobile_Number { get; set; }
        public string Email_ID { get; set; }
        public string Pwd { get; set; }
        public string A_Code { get; set; }
        public string Veh_Reg_No { get; set; }
        public DateTime Expiry_Date { get; set; }
        public string Flag { get; set; }
        public DateTime C_Time { get; set; }
        public int Log_Att { get; set; }
        public DateTime Log_Time { get; set; }
        public string Log_Status { get; set; }
        public long AuditBY { get; set; }

        /// <summary>True when an active transporter signs in with this e-mail.</summary>
        public bool IsAuthenticated(string email)
        {
            return DBHelper.Exists("SELECT transporter_id FROM transporter_reg WHERE email_id = @e AND t_status = 'Active'", "@e", email);
        }

        public bool ValidateCredentials(string email, string pwd)
        {
            return DBHelper.Exists("SELECT transporter_id FROM transporter_reg WHERE email_id = @e AND pwd = @p", "@e", email, "@p", pwd);
        }

        /// <summary>True when the account carries the given lock status (the page passes the encoded "Blocked").</summary>
        public bool ValidateCredentials_Block(string email, string status)
        {
            return DBHelper.Exists("SELECT transporter_id FROM transporter_reg WHERE email_id = @e AND log_status = @s", "@e", email, "@s", status);
        }

        public Registration GetLoginUserDetails(string email)
        {
            return DBHelper.One<Registration>("SELECT * FROM transporter_reg WHERE email_id = @e", "@e", email);
        }

        /// <summary>The failed-attempt record (Log_Att, Log_Time), or null when there has been none.</summary>
        public Registration GetLogAtt(long id)
        {
            return DBHelper.One<Registration>("SELECT transporter_id, log_att, log_time FROM transporter_reg WHERE transporter_id = @id AND log_time IS NOT NULL", "@id", id);
        }

        public void UpdateLogAttemp(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET log_att = @a, log_time = NOW() WHERE transporter_id = @id", "@a", reg.Log_Att, "@id", reg.Transporter_ID);
        }

        public void UpdateLogAttempt_Block(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET log_att = @a, log_status = @s, log_time = NOW() WHERE transporter_id = @id", "@a", reg.Log_Att, "@s", reg.Log_Status, "@id", reg.Transporter_ID);
        }

        /// <summary>The time of the last request of the signed-in transporter, or null.</summary>
        public Registration GetTime(long id)
        {
            return DBHelper.One<Registration>("SELECT transporter_id, c_time FROM transporter_reg WHERE transporter_id = @id AND c_time IS NOT NULL", "@id", id);
        }

        public Registration GetFlag(long id)
        {
            return DBHelper.One<Registration>("SELECT transporter_id, flag FROM transporter_reg WHERE transporter_id = @id", "@id", id);
        }

        public void UpdateFlagT(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET flag = 'true' WHERE transporter_id = @id", "@id", reg.Transporter_ID);
        }

        public void UpdateFlagF(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET flag = 'false' WHERE transporter_id = @id", "@id", reg.Transporter_ID);
        }

        /// <summary>Marks the transporter active now (each page load).</summary>
        public void UpdateTime(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET c_time = NOW() WHERE transporter_id = @id", "@id", reg.Transporter_ID);
        }

        /// <summary>Marks the sign-in time; a successful sign-in clears the failed attempts and the block.</summary>
        public void UpdateTime1(Registration reg)
        {
            DBHelper.Execute("UPDATE transporter_reg SET c_time = NOW(), log_att = NULL, log_time = NULL, log_status = NULL WHERE transporter_id = @id", "@id", reg.Transporter_ID);
        }

        /// <summary>The transporter's language choice, read from Veh_Reg_No.</summary>
        public Registration GetLanguage(long id)
        {
            return DBHelper.One<Registration>("SELECT transporter_id, veh_reg_no FROM transporter_reg WHERE transporter_id = @id", "@id", id);
        }

        public void UpdateLanguage(long id, string language)
        {
            DBHelper.Execute("UPDATE transporter_reg SET veh_reg_no = @l WHERE transporter_id = @id", "@l", language, "@id", id);
        }

        public long GetTransportersC()
        {
            return DBHelper.Count("SELECT COUNT(*) FROM transporter_reg");
        }

        /// <summary>Fills a drop-down with the transporters: text the name (or contact), value the id.</summary>
        public void dynamicTransporters(DropDownList ddl)
        {
            ddl.DataSource = DBHelper.Table("SELECT transporter_id, COALESCE(transporter_name, contact_person) AS name FROM transporter_reg ORDER BY name");
            ddl.DataTextField = "name";
            ddl.DataValueField = "transporter_id";
            ddl.DataBind();
        }
    

        /// <summary>True when a transporter has this e-mail.</summary>
        public bool ValidateEmail(string email)
        {
            return DBHelper.Exists("SELECT transporter_id FROM transporter_reg WHERE email_id = @e", "@e", email);
        }

        /// <summary>Registers a transporter; the account waits for activation (A_Code).</summary>
        public void AddUser(Registration r)
        {
            DBHelper.Execute("INSERT INTO transporter_reg (trans_comp_reg_no, transporter_name, transporter_type, contact_person, designation, address1, address2, pobox, city, country, isd_code, "
                + "contact_per_phone, contact_per_home, mobile_number, contact_per_email, email_id, pwd, a_code, t_status, posted_date) "
                + "VALUES (@reg, @n, @t, @c, @d, @a1, @a2, @po, @city, @country, @isd, @m, @h, @m, @e, @e, @p, @code, 'InActive', NOW())",
                "@reg", r.Trans_Comp_Reg_No, "@n", r.Transporter_Name, "@t", r.Transporter_Type, "@c", r.Contact_Person, "@d", r.Designation, "@a1", r.Address1, "@a2", r.Address2,
                "@po", r.Pobox, "@city", r.City, "@country", r.Country, "@isd", r.ISD_Code, "@m", r.Mobile_Number, "@h", r.Contact_Per_Home, "@e", r.Email_ID, "@p", r.Pwd, "@code", r.A_Code);
        }

        /// <summary>The account registered with this activation code (A_Code, the activation mail's link), or null.</summary>
        public Registration GetActivation(string code)
        {
            return DBHelper.One<Registration>("SELECT * FROM transporter_reg WHERE a_code = @c", "@c", code);
        }

        /// <summary>Activates a transporter's account with the given password.</summary>
        public void UpdateActiveT(Registration r)
        {
            DBHelper.Execute("UPDATE transporter_reg SET t_status = 'Active', pwd = @p WHERE transporter_id = @id", "@p", r.Pwd, "@id", r.Transporter_ID);
        }

        /// <summary>Changes the contact details a transporter may change himself (city, phones).</summary>
        public void UpdateContact(Registration r)
        {
            DBHelper.Execute("UPDATE transporter_reg SET city = @city, mobile_number = @m, contact_per_phone = @m, contact_per_home = @h, audit_by = @b, audit_date = NOW() WHERE transporter_id = @id",
                "@city", r.City, "@m", r.Mobile_Number, "@h", r.Contact_Per_Home, "@b", r.AuditBY, "@id", r.Transporter_ID);
        }

        public Registration GetRegDetails(long id)
        {
            return DBHelper.One<Registration>("SELECT * FROM transporter_reg WHERE transporter_id = @id", "@id", id);
        }

        public List<Registration> GetAllRegDetails()
        {
            return DBHelper.List<Registration>("SELECT * FROM transporter_reg ORDER BY transporter_id");
        }

        const string List = "SELECT transporter_id AS Transporter_ID, trans_comp_reg_no AS Trans_Comp_Reg_No, transporter_name AS Transporter_Name, transporter_type AS Transporter_Type, contact_person AS Contact_Person, "
            + "email_id AS Email_ID, mobile_number AS Mobile_Number, city AS City, country AS Country, t_status AS Status, posted_date AS Posted_Date, audit_date AS Audit_Date FROM transporter_reg ";

        /// <summary>The active transporters.</summary>
        public DataTable GetTrans_Active()
        {
            return DBHelper.Table(List + "WHERE t_status = 'Active' ORDER BY transporter_name");
        }

        /// <summary>The transporters registered since a date whose account is not yet active.</summary>
        public DataTable GetTrans_InActive(DateTime since)
        {
            return DBHelper.Table(List + "WHERE t_status != 'Active' AND posted_date >= @d ORDER BY posted_date DESC", "@d", since);
        }

        /// <summary>Each change of a transporter's details (Status_Flag I, U or D), from the audit rows the triggers of transporter_reg write.</summary>
        const string AuditList = "SELECT transporter_id AS Transporter_ID, status_flag AS Status_Flag, transporter_name AS Transporter_Name, transporter_type AS Transporter_Type, trans_comp_reg_no AS Trans_Comp_Reg_No, "
            + "contact_person AS Contact_Person, email_id AS Email_ID, mobile_number AS Mobile_Number, city AS City, country AS Country, t_status AS Status, changed_on AS Audit_Date FROM transporter_reg_audit ";

        public DataTable GetAllRegDetails_Audit()
        {
            return DBHelper.Table(AuditList + "ORDER BY changed_on DESC");
        }

        public DataTable GetAllRegDetails_Audit_Date(DateTime from, DateTime to)
        {
            return DBHelper.Table(AuditList + "WHERE changed_on >= @f AND changed_on < @t ORDER BY changed_on DESC", "@f", from.Date, "@t", to.Date.AddDays(1));
        }
}
}
