using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the transporter menu (one row of table language_menu).</summary>
    public class Language_Menu
    {
        public string Apermit { get; set; }
        public string Archive { get; set; }
        public string CPassword { get; set; }
        public string Dashboard { get; set; }
        public string Inbox { get; set; }
        public string Templates { get; set; }
        public string UApplications { get; set; }
        public string VPdata { get; set; }

        public bool ValidateMenu()
        {
            // True once any row exists; AddUser still adds another, and GetMenuDetails reads only
            // the lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_menu");
        }

        public Language_Menu GetMenuDetails()
        {
            return DBHelper.One<Language_Menu>("SELECT `apermit` AS `Apermit`, `archive` AS `Archive`, `cpassword` AS `CPassword`, `dashboard` AS `Dashboard`, `inbox` AS `Inbox`, `templates` AS `Templates`, `uapplications` AS `UApplications`, `vpdata` AS `VPdata` FROM language_menu ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Menu x)
        {
            // 8 columns take @p0 to @p7, in the same order as the SET list and Values.
            DBHelper.Execute("INSERT INTO language_menu (`apermit`, `archive`, `cpassword`, `dashboard`, `inbox`, `templates`, `uapplications`, `vpdata`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Menu x)
        {
            // No WHERE: every row of the table is changed.
            DBHelper.Execute("UPDATE language_menu SET `apermit` = @p0, `archive` = @p1, `cpassword` = @p2, `dashboard` = @p3, `inbox` = @p4, `templates` = @p5, `uapplications` = @p6, `vpdata` = @p7", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Menu x)
        {
            // Names and values alternate: 8 pairs, 16 elements; a pair out of step moves every
            // later caption into the wrong column.
            return new object[]
            {
                "@p0", x.Apermit,
                "@p1", x.Archive,
                "@p2", x.CPassword,
                "@p3", x.Dashboard,
                "@p4", x.Inbox,
                "@p5", x.Templates,
                "@p6", x.UApplications,
                "@p7", x.VPdata
            };
        }
    }
}
