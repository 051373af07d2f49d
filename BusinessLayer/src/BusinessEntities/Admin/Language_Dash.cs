using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the transporter dashboard (one row of table language_dash).</summary>
    public class Language_Dash
    {
        public string APayment { get; set; }
        public string APermit { get; set; }
        public string Dashboard { get; set; }
        public string Inprocess { get; set; }
        public string PReceived { get; set; }
        public string TApplications { get; set; }
        public string View { get; set; }

        /// <summary>
        /// True once the table has any row. AddUser still adds a further row after that, and
        /// GetDashDetails reads only the lowest sno.
        /// </summary>
        public bool ValidateDash()
        {
            return DBHelper.Exists("SELECT sno FROM language_dash");
        }

        public Language_Dash GetDashDetails()
        {
            // Only the row with the lowest sno is read.
            return DBHelper.One<Language_Dash>("SELECT `apayment` AS `APayment`, `apermit` AS `APermit`, `dashboard` AS `Dashboard`, `inprocess` AS `Inprocess`, `preceived` AS `PReceived`, `tapplications` AS `TApplications`, `view` AS `View` FROM language_dash ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Dash x)
        {
            DBHelper.Execute("INSERT INTO language_dash (`apayment`, `apermit`, `dashboard`, `inprocess`, `preceived`, `tapplications`, `view`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Dash x)
        {
            // No WHERE: every row of the table gets these captions.
            DBHelper.Execute("UPDATE language_dash SET `apayment` = @p0, `apermit` = @p1, `dashboard` = @p2, `inprocess` = @p3, `preceived` = @p4, `tapplications` = @p5, `view` = @p6", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Dash x)
        {
            // Names and values alternate: 7 pairs, 14 elements. A pair out of step moves every
            // later caption into the wrong column.
            return new object[]
            {
                "@p0", x.APayment,
                "@p1", x.APermit,
                "@p2", x.Dashboard,
                "@p3", x.Inprocess,
                "@p4", x.PReceived,
                "@p5", x.TApplications,
                "@p6", x.View
            };
        }
    }
}
