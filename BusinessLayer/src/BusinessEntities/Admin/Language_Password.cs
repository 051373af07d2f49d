using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the password screens (one row of table language_password).</summary>
    public class Language_Password
    {
        public string CPass { get; set; }
        public string CurPassword { get; set; }
        public string NewPassword { get; set; }
        public string PExpired { get; set; }
        public string RePassword { get; set; }
        public string Reset { get; set; }
        public string Submit { get; set; }

        public bool ValidatePassword()
        {
            // True once any row exists; AddUser still adds another, and GetPassword reads only the
            // lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_password");
        }

        public Language_Password GetPassword()
        {
            return DBHelper.One<Language_Password>("SELECT `cpass` AS `CPass`, `curpassword` AS `CurPassword`, `newpassword` AS `NewPassword`, `pexpired` AS `PExpired`, `repassword` AS `RePassword`, `reset` AS `Reset`, `submit` AS `Submit` FROM language_password ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Password x)
        {
            // 7 columns take @p0 to @p6, in the same order as the SET list and Values.
            DBHelper.Execute("INSERT INTO language_password (`cpass`, `curpassword`, `newpassword`, `pexpired`, `repassword`, `reset`, `submit`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Password x)
        {
            // No WHERE: every row of the table is changed.
            DBHelper.Execute("UPDATE language_password SET `cpass` = @p0, `curpassword` = @p1, `newpassword` = @p2, `pexpired` = @p3, `repassword` = @p4, `reset` = @p5, `submit` = @p6", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Password x)
        {
            // Names and values alternate: 7 pairs, 14 elements; a pair out of step moves every
            // later caption into the wrong column.
            return new object[]
            {
                "@p0", x.CPass,
                "@p1", x.CurPassword,
                "@p2", x.NewPassword,
                "@p3", x.PExpired,
                "@p4", x.RePassword,
                "@p5", x.Reset,
                "@p6", x.Submit
            };
        }
    }
}
