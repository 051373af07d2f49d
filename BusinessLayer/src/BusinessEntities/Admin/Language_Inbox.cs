using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the transporter inbox (one row of table language_inbox).</summary>
    public class Language_Inbox
    {
        public string AColumn { get; set; }
        public string AppDate { get; set; }
        public string AppNo { get; set; }
        public string CName { get; set; }
        public string Inbox { get; set; }
        public string Rfrom { get; set; }
        public string Rto { get; set; }
        public string Status { get; set; }
        public string View { get; set; }

        public bool ValidateInbox()
        {
            // True once any row exists; AddUser still adds another, and GetInboxDetails reads only
            // the lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_inbox");
        }

        public Language_Inbox GetInboxDetails()
        {
            return DBHelper.One<Language_Inbox>("SELECT `acolumn` AS `AColumn`, `appdate` AS `AppDate`, `appno` AS `AppNo`, `cname` AS `CName`, `inbox` AS `Inbox`, `rfrom` AS `Rfrom`, `rto` AS `Rto`, `status` AS `Status`, `view` AS `View` FROM language_inbox ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Inbox x)
        {
            // 9 columns take @p0 to @p8, in the same order as the SET list and Values.
            DBHelper.Execute("INSERT INTO language_inbox (`acolumn`, `appdate`, `appno`, `cname`, `inbox`, `rfrom`, `rto`, `status`, `view`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Inbox x)
        {
            // No WHERE: every row of the table is changed.
            DBHelper.Execute("UPDATE language_inbox SET `acolumn` = @p0, `appdate` = @p1, `appno` = @p2, `cname` = @p3, `inbox` = @p4, `rfrom` = @p5, `rto` = @p6, `status` = @p7, `view` = @p8", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Inbox x)
        {
            // Names and values alternate: 9 pairs, 18 elements; a pair out of step moves every
            // later caption into the wrong column.
            return new object[]
            {
                "@p0", x.AColumn,
                "@p1", x.AppDate,
                "@p2", x.AppNo,
                "@p3", x.CName,
                "@p4", x.Inbox,
                "@p5", x.Rfrom,
                "@p6", x.Rto,
                "@p7", x.Status,
                "@p8", x.View
            };
        }
    }
}
