using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the fee and invoice screens (one row of table language_fees).</summary>
    public class Language_Fees
    {
        public string As_On { get; set; }
        public string Axle { get; set; }
        public string Axle_Actual { get; set; }
        public string Axle_Allowed { get; set; }
        public string Axle_Config { get; set; }
        public string Axle_Surcharge { get; set; }
        public string Fees { get; set; }
        public string GVM_Actual { get; set; }
        public string GVM_Allowed { get; set; }
        public string GVM_Surcharge { get; set; }
        public string Mean { get; set; }
        public string One { get; set; }
        public string Other1 { get; set; }
        public string Other2 { get; set; }
        public string Other3 { get; set; }
        public string Other4 { get; set; }
        public string Other5 { get; set; }
        public string Over_Weight { get; set; }
        public string Permit_Fee { get; set; }
        public string Ref_No { get; set; }
        /// <summary>
        /// Column and property are spelled sport_buying and Sport_Buying, unlike spot_selling; the
        /// same spelling must stay in the SELECT, INSERT, SET and Values.
        /// </summary>
        public string Sport_Buying { get; set; }
        public string Spot_Selling { get; set; }
        public string Surcharge_Fee { get; set; }
        public string Surcharges { get; set; }
        public string Total_Fee { get; set; }
        public string Total_Per_Fee { get; set; }

        public bool ValidateFee()
        {
            // True once any row exists; AddUser still adds another row, and GetFees reads only the
            // lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_fees");
        }

        public Language_Fees GetFees()
        {
            // Each alias after AS is the property that column fills; with several rows only the
            // lowest sno is read.
            return DBHelper.One<Language_Fees>("SELECT `as_on` AS `As_On`, `axle` AS `Axle`, `axle_actual` AS `Axle_Actual`, `axle_allowed` AS `Axle_Allowed`, `axle_config` AS `Axle_Config`, `axle_surcharge` AS `Axle_Surcharge`, `fees` AS `Fees`, `gvm_actual` AS `GVM_Actual`, `gvm_allowed` AS `GVM_Allowed`, `gvm_surcharge` AS `GVM_Surcharge`, `mean` AS `Mean`, `one` AS `One`, `other1` AS `Other1`, `other2` AS `Other2`, `other3` AS `Other3`, `other4` AS `Other4`, `other5` AS `Other5`, `over_weight` AS `Over_Weight`, `permit_fee` AS `Permit_Fee`, `ref_no` AS `Ref_No`, `sport_buying` AS `Sport_Buying`, `spot_selling` AS `Spot_Selling`, `surcharge_fee` AS `Surcharge_Fee`, `surcharges` AS `Surcharges`, `total_fee` AS `Total_Fee`, `total_per_fee` AS `Total_Per_Fee` FROM language_fees ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Fees x)
        {
            // 26 columns take @p0 to @p25 in this order, the same order as the SET list and
            // Values; a new caption needs its place in all three and in the SELECT, as @p26.
            DBHelper.Execute("INSERT INTO language_fees (`as_on`, `axle`, `axle_actual`, `axle_allowed`, `axle_config`, `axle_surcharge`, `fees`, `gvm_actual`, `gvm_allowed`, `gvm_surcharge`, `mean`, `one`, `other1`, `other2`, `other3`, `other4`, `other5`, `over_weight`, `permit_fee`, `ref_no`, `sport_buying`, `spot_selling`, `surcharge_fee`, `surcharges`, `total_fee`, `total_per_fee`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Fees x)
        {
            // No WHERE: every row of the table is changed.
            DBHelper.Execute("UPDATE language_fees SET `as_on` = @p0, `axle` = @p1, `axle_actual` = @p2, `axle_allowed` = @p3, `axle_config` = @p4, `axle_surcharge` = @p5, `fees` = @p6, `gvm_actual` = @p7, `gvm_allowed` = @p8, `gvm_surcharge` = @p9, `mean` = @p10, `one` = @p11, `other1` = @p12, `other2` = @p13, `other3` = @p14, `other4` = @p15, `other5` = @p16, `over_weight` = @p17, `permit_fee` = @p18, `ref_no` = @p19, `sport_buying` = @p20, `spot_selling` = @p21, `surcharge_fee` = @p22, `surcharges` = @p23, `total_fee` = @p24, `total_per_fee` = @p25", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Fees x)
        {
            // Names and values alternate: 26 pairs give 52 elements. A misplaced pair shifts every
            // later caption one column along.
            return new object[]
            {
                "@p0", x.As_On,
                "@p1", x.Axle,
                "@p2", x.Axle_Actual,
                "@p3", x.Axle_Allowed,
                "@p4", x.Axle_Config,
                "@p5", x.Axle_Surcharge,
                "@p6", x.Fees,
                "@p7", x.GVM_Actual,
                "@p8", x.GVM_Allowed,
                "@p9", x.GVM_Surcharge,
                "@p10", x.Mean,
                "@p11", x.One,
                "@p12", x.Other1,
                "@p13", x.Other2,
                "@p14", x.Other3,
                "@p15", x.Other4,
                "@p16", x.Other5,
                "@p17", x.Over_Weight,
                "@p18", x.Permit_Fee,
                "@p19", x.Ref_No,
                "@p20", x.Sport_Buying,
                "@p21", x.Spot_Selling,
                "@p22", x.Surcharge_Fee,
                "@p23", x.Surcharges,
                "@p24", x.Total_Fee,
                "@p25", x.Total_Per_Fee
            };
        }
    }
}
