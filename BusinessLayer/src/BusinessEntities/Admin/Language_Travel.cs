using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the travel schedule screens (one row of table language_travel).</summary>
    public class Language_Travel
    {
        public string AppNo { get; set; }
        public string Cancel { get; set; }
        public string Create { get; set; }
        public string Delete { get; set; }
        public string Distance { get; set; }
        public string Other1 { get; set; }
        public string Parking { get; set; }
        public string TDate { get; set; }
        public string TFrom { get; set; }
        public string TTFrom { get; set; }
        public string TTo { get; set; }
        public string TTTo { get; set; }
        public string Update { get; set; }

        /// <summary>
        /// True when any row exists, whatever its captions.
        /// </summary>
        public bool ValidateTravel()
        {
            return DBHelper.Exists("SELECT sno FROM language_travel");
        }

        public Language_Travel GetTravelDetails()
        {
            // The backticks are needed: create, delete and update are reserved words in MySQL and
            // would break the statement bare.
            return DBHelper.One<Language_Travel>("SELECT `appno` AS `AppNo`, `cancel` AS `Cancel`, `create` AS `Create`, `delete` AS `Delete`, `distance` AS `Distance`, `other1` AS `Other1`, `parking` AS `Parking`, `tdate` AS `TDate`, `tfrom` AS `TFrom`, `ttfrom` AS `TTFrom`, `tto` AS `TTo`, `ttto` AS `TTTo`, `update` AS `Update` FROM language_travel ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Travel x)
        {
            // Thirteen columns, @p0 to @p12, in the order Values builds them.
            DBHelper.Execute("INSERT INTO language_travel (`appno`, `cancel`, `create`, `delete`, `distance`, `other1`, `parking`, `tdate`, `tfrom`, `ttfrom`, `tto`, `ttto`, `update`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Travel x)
        {
            // Touches every row, since there is no WHERE clause.
            DBHelper.Execute("UPDATE language_travel SET `appno` = @p0, `cancel` = @p1, `create` = @p2, `delete` = @p3, `distance` = @p4, `other1` = @p5, `parking` = @p6, `tdate` = @p7, `tfrom` = @p8, `ttfrom` = @p9, `tto` = @p10, `ttto` = @p11, `update` = @p12", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Travel x)
        {
            // Pairs of name and value; a caption added to the table needs a pair here, in the same
            // position as its column in both the INSERT and the UPDATE.
            return new object[]
            {
                "@p0", x.AppNo,
                "@p1", x.Cancel,
                "@p2", x.Create,
                "@p3", x.Delete,
                "@p4", x.Distance,
                "@p5", x.Other1,
                "@p6", x.Parking,
                "@p7", x.TDate,
                "@p8", x.TFrom,
                "@p9", x.TTFrom,
                "@p10", x.TTo,
                "@p11", x.TTTo,
                "@p12", x.Update
            };
        }
    }
}
