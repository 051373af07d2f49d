using System;
using System.Collections.Generic;
using System.Data;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>A notice to transporters, shown while it is in force (table notifications).</summary>
    public class Notifi
    {
        public long Sno { get; set; }
        public string Title { get; set; }
        public string Descrip { get; set; }
        public long Days { get; set; }
        public DateTime Effective_Date { get; set; }
        public DateTime Expired_Date { get; set; }
        public string Doc1_CT { get; set; }
        public string Doc1_FileName { get; set; }
        public long AuditBy { get; set; }

        public void AddNotify(Notifi x)
        {
            // Days and Expired_Date are stored as given; neither is worked out from the other or
            // from Effective_Date.
            DBHelper.Execute("INSERT INTO notifications (title, descrip, days, effective_date, expired_date, doc1_ct, doc1_filename, audit_by, audit_date) VALUES (@title, @descrip, @days, @effective_date, @expired_date, @doc1_ct, @doc1_filename, @audit_by, NOW())", "@title", x.Title, "@descrip", x.Descrip, "@days", x.Days, "@effective_date", x.Effective_Date, "@expired_date", x.Expired_Date, "@doc1_ct", x.Doc1_CT, "@doc1_filename", x.Doc1_FileName, "@audit_by", x.AuditBy);
        }

        public void UpdateNotify(Notifi x)
        {
            DBHelper.Execute("UPDATE notifications SET title = @title, descrip = @descrip, days = @days, effective_date = @effective_date, expired_date = @expired_date, doc1_ct = @doc1_ct, doc1_filename = @doc1_filename, audit_by = @audit_by, audit_date = NOW() WHERE sno = @key", "@title", x.Title, "@descrip", x.Descrip, "@days", x.Days, "@effective_date", x.Effective_Date, "@expired_date", x.Expired_Date, "@doc1_ct", x.Doc1_CT, "@doc1_filename", x.Doc1_FileName, "@audit_by", x.AuditBy, "@key", x.Sno);
        }

        public void DeleteGVMOverload(long id)
        {
            // Removes a row from notifications by its sno.
            DBHelper.Execute("DELETE FROM notifications WHERE sno = @key", "@key", id);
        }

        public Notifi EditNotify(long id)
        {
            // audit_by is not selected, so AuditBy comes back 0, and UpdateNotify writes that
            // unless it is set again.
            return DBHelper.One<Notifi>("SELECT t.sno AS `Sno`, t.title AS `Title`, t.descrip AS `Descrip`, t.days AS `Days`, t.effective_date AS `Effective_Date`, t.expired_date AS `Expired_Date`, t.doc1_ct AS `Doc1_CT`, t.doc1_filename AS `Doc1_FileName` FROM notifications t WHERE t.sno = @key", "@key", id);
        }

        public DataTable GetNotifi()
        {
            return DBHelper.Table("SELECT t.sno AS `Sno`, t.title AS `Title`, t.descrip AS `Descrip`, t.days AS `Days`, t.effective_date AS `Effective_Date`, t.expired_date AS `Expired_Date`, t.doc1_ct AS `Doc1_CT`, t.doc1_filename AS `Doc1_FileName` FROM notifications t WHERE 1 = 1 ORDER BY t.sno");
        }

        public int GetLastInsertedId()
        {
            // Highest sno, 0 on an empty table; the cast to int needs the value to fit.
            return (int)DBHelper.Count("SELECT COALESCE(MAX(sno), 0) FROM notifications");
        }

        /// <summary>The notices in force today, or null when there is none.</summary>
        public List<Notifi> GNotifiy()
        {
            // In force means started and not yet past its expiry; a NULL expired_date never
            // lapses, though Expired_Date, being a DateTime, always writes a value. Newest start
            // comes first.
            return DBHelper.List<Notifi>("SELECT t.sno AS Sno, t.title AS Title, t.descrip AS Descrip, t.days AS Days, t.effective_date AS Effective_Date, t.expired_date AS Expired_Date, t.doc1_ct AS Doc1_CT, t.doc1_filename AS Doc1_FileName FROM notifications t WHERE t.effective_date <= NOW() AND (t.expired_date IS NULL OR t.expired_date >= NOW()) ORDER BY t.effective_date DESC");
        }
    }
}
