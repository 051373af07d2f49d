using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Other Swahili captions of the transporter screens (one row of table language_others).</summary>
    public class Language_Others
    {
        public string Logout { get; set; }
        public string Logtime { get; set; }
        public string No_Comment { get; set; }
        public string Other1 { get; set; }
        public string Other2 { get; set; }
        public string Other3 { get; set; }
        public string Other4 { get; set; }
        public string Police { get; set; }
        public string Tanesco { get; set; }
        public string Welcome { get; set; }

        public bool ValidateOthers()
        {
            // True once any row exists; AddUser still adds another, and GetOthers reads only the
            // lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_others");
        }

        public Language_Others GetOthers()
        {
            return DBHelper.One<Language_Others>("SELECT `logout` AS `Logout`, `logtime` AS `Logtime`, `no_comment` AS `No_Comment`, `other1` AS `Other1`, `other2` AS `Other2`, `other3` AS `Other3`, `other4` AS `Other4`, `police` AS `Police`, `tanesco` AS `Tanesco`, `welcome` AS `Welcome` FROM language_others ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Others x)
        {
            // 10 columns take @p0 to @p9, in the same order as the SET list and Values.
            DBHelper.Execute("INSERT INTO language_others (`logout`, `logtime`, `no_comment`, `other1`, `other2`, `other3`, `other4`, `police`, `tanesco`, `welcome`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Others x)
        {
            // No WHERE: every row of the table is changed.
            DBHelper.Execute("UPDATE language_others SET `logout` = @p0, `logtime` = @p1, `no_comment` = @p2, `other1` = @p3, `other2` = @p4, `other3` = @p5, `other4` = @p6, `police` = @p7, `tanesco` = @p8, `welcome` = @p9", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Others x)
        {
            // Names and values alternate: 10 pairs, 20 elements; a pair out of step moves every
            // later caption into the wrong column.
            return new object[]
            {
                "@p0", x.Logout,
                "@p1", x.Logtime,
                "@p2", x.No_Comment,
                "@p3", x.Other1,
                "@p4", x.Other2,
                "@p5", x.Other3,
                "@p6", x.Other4,
                "@p7", x.Police,
                "@p8", x.Tanesco,
                "@p9", x.Welcome
            };
        }
    }
}
