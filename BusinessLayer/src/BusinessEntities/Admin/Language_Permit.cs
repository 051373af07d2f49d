using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>Swahili captions of the permit application screens (one row of table language_permit).</summary>
    public class Language_Permit
    {
        public string AAxleLoad { get; set; }
        public string Add_Application { get; set; }
        public string Add1 { get; set; }
        public string Add2 { get; set; }
        public string Add3 { get; set; }
        public string Add4 { get; set; }
        public string Add5 { get; set; }
        public string Advg { get; set; }
        public string AInfo { get; set; }
        public string APDetails { get; set; }
        public string App_Date_Time { get; set; }
        public string Attach { get; set; }
        public string Axle_Config { get; set; }
        public string Axle_Weight { get; set; }
        public string Axleno { get; set; }
        public string AxleSpace { get; set; }
        public string Belnolio { get; set; }
        public string Cancel { get; set; }
        public string Captcha { get; set; }
        public string Cargo_Details { get; set; }
        public string Cargo_Image { get; set; }
        public string Cargo_Name { get; set; }
        public string Certificate { get; set; }
        public string City { get; set; }
        public string Comments { get; set; }
        public string Country { get; set; }
        public string Edit_Application { get; set; }
        public string Email { get; set; }
        public string Escort { get; set; }
        public string EV_Reg { get; set; }
        public string EV_Type { get; set; }
        public string Fax { get; set; }
        public string Fee_Sur { get; set; }
        /// <summary>
        /// From, To and Load sit on columns `from`, `to` and `load`, which are reserved words in
        /// MySQL, so the backticks around the column names and aliases in all four statements must
        /// stay.
        /// </summary>
        public string From { get; set; }
        public string Height { get; set; }
        public string Ixlero { get; set; }
        public string Journey { get; set; }
        public string Journey_Date { get; set; }
        public string Laden { get; set; }
        public string Length { get; set; }
        public string Load { get; set; }
        public string LoadCat { get; set; }
        public string LoadInfo { get; set; }
        public string LoadType { get; set; }
        public string Mass { get; set; }
        public string Mowtc { get; set; }
        public string NApplicant { get; set; }
        public string NHauler { get; set; }
        public string No_Police { get; set; }
        public string No_Vehicle { get; set; }
        public string ODrawbar { get; set; }
        public string OFront { get; set; }
        public string OLeft { get; set; }
        public string ORear { get; set; }
        public string ORight { get; set; }
        public string Phone1 { get; set; }
        /// <summary>
        /// Police, Tanesco and Submit also appear in Language_Others or Language_Password, but each
        /// table keeps its own copy, so changing one leaves the other as it was.
        /// </summary>
        public string Police { get; set; }
        public string RAxleLoad { get; set; }
        public string Route { get; set; }
        public string Route_Survey { get; set; }
        public string Street { get; set; }
        public string Submit { get; set; }
        public string T_Registration { get; set; }
        public string T_Schedule { get; set; }
        public string Tanesco { get; set; }
        public string Tanroads { get; set; }
        public string Telephone { get; set; }
        public string TInfo { get; set; }
        public string To { get; set; }
        public string Total_Weight { get; set; }
        public string Type_CNames { get; set; }
        public string Type_Vehicle { get; set; }
        public string UDocument { get; set; }
        public string ULaden { get; set; }
        public string V_Cargo_Details { get; set; }
        public string V_Registration { get; set; }
        public string VConfig { get; set; }
        public string Via { get; set; }
        public string View_Application { get; set; }
        public string VLease { get; set; }
        public string VRDet { get; set; }
        public string VRDetails { get; set; }
        public string Width { get; set; }
        public string Zip { get; set; }

        public bool ValidatePermit()
        {
            // True once any row exists; AddUser still adds another row, and GetPermitDetails reads
            // only the one with the lowest sno.
            return DBHelper.Exists("SELECT sno FROM language_permit");
        }

        public Language_Permit GetPermitDetails()
        {
            // Each alias after AS is the property that column fills; the list keeps the order of
            // the properties, the INSERT and the SET.
            return DBHelper.One<Language_Permit>("SELECT `aaxleload` AS `AAxleLoad`, `add_application` AS `Add_Application`, `add1` AS `Add1`, `add2` AS `Add2`, `add3` AS `Add3`, `add4` AS `Add4`, `add5` AS `Add5`, `advg` AS `Advg`, `ainfo` AS `AInfo`, `apdetails` AS `APDetails`, `app_date_time` AS `App_Date_Time`, `attach` AS `Attach`, `axle_config` AS `Axle_Config`, `axle_weight` AS `Axle_Weight`, `axleno` AS `Axleno`, `axlespace` AS `AxleSpace`, `belnolio` AS `Belnolio`, `cancel` AS `Cancel`, `captcha` AS `Captcha`, `cargo_details` AS `Cargo_Details`, `cargo_image` AS `Cargo_Image`, `cargo_name` AS `Cargo_Name`, `certificate` AS `Certificate`, `city` AS `City`, `comments` AS `Comments`, `country` AS `Country`, `edit_application` AS `Edit_Application`, `email` AS `Email`, `escort` AS `Escort`, `ev_reg` AS `EV_Reg`, `ev_type` AS `EV_Type`, `fax` AS `Fax`, `fee_sur` AS `Fee_Sur`, `from` AS `From`, `height` AS `Height`, `ixlero` AS `Ixlero`, `journey` AS `Journey`, `journey_date` AS `Journey_Date`, `laden` AS `Laden`, `length` AS `Length`, `load` AS `Load`, `loadcat` AS `LoadCat`, `loadinfo` AS `LoadInfo`, `loadtype` AS `LoadType`, `mass` AS `Mass`, `mowtc` AS `Mowtc`, `napplicant` AS `NApplicant`, `nhauler` AS `NHauler`, `no_police` AS `No_Police`, `no_vehicle` AS `No_Vehicle`, `odrawbar` AS `ODrawbar`, `ofront` AS `OFront`, `oleft` AS `OLeft`, `orear` AS `ORear`, `oright` AS `ORight`, `phone1` AS `Phone1`, `police` AS `Police`, `raxleload` AS `RAxleLoad`, `route` AS `Route`, `route_survey` AS `Route_Survey`, `street` AS `Street`, `submit` AS `Submit`, `t_registration` AS `T_Registration`, `t_schedule` AS `T_Schedule`, `tanesco` AS `Tanesco`, `tanroads` AS `Tanroads`, `telephone` AS `Telephone`, `tinfo` AS `TInfo`, `to` AS `To`, `total_weight` AS `Total_Weight`, `type_cnames` AS `Type_CNames`, `type_vehicle` AS `Type_Vehicle`, `udocument` AS `UDocument`, `uladen` AS `ULaden`, `v_cargo_details` AS `V_Cargo_Details`, `v_registration` AS `V_Registration`, `vconfig` AS `VConfig`, `via` AS `Via`, `view_application` AS `View_Application`, `vlease` AS `VLease`, `vrdet` AS `VRDet`, `vrdetails` AS `VRDetails`, `width` AS `Width`, `zip` AS `Zip` FROM language_permit ORDER BY sno LIMIT 1");
        }

        public void AddUser(Language_Permit x)
        {
            // 84 columns take @p0 to @p83 in this order, matching the SET list and Values; a new
            // caption needs a column here, a SET entry, a Values pair and a SELECT alias, as @p84.
            DBHelper.Execute("INSERT INTO language_permit (`aaxleload`, `add_application`, `add1`, `add2`, `add3`, `add4`, `add5`, `advg`, `ainfo`, `apdetails`, `app_date_time`, `attach`, `axle_config`, `axle_weight`, `axleno`, `axlespace`, `belnolio`, `cancel`, `captcha`, `cargo_details`, `cargo_image`, `cargo_name`, `certificate`, `city`, `comments`, `country`, `edit_application`, `email`, `escort`, `ev_reg`, `ev_type`, `fax`, `fee_sur`, `from`, `height`, `ixlero`, `journey`, `journey_date`, `laden`, `length`, `load`, `loadcat`, `loadinfo`, `loadtype`, `mass`, `mowtc`, `napplicant`, `nhauler`, `no_police`, `no_vehicle`, `odrawbar`, `ofront`, `oleft`, `orear`, `oright`, `phone1`, `police`, `raxleload`, `route`, `route_survey`, `street`, `submit`, `t_registration`, `t_schedule`, `tanesco`, `tanroads`, `telephone`, `tinfo`, `to`, `total_weight`, `type_cnames`, `type_vehicle`, `udocument`, `uladen`, `v_cargo_details`, `v_registration`, `vconfig`, `via`, `view_application`, `vlease`, `vrdet`, `vrdetails`, `width`, `zip`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25, @p26, @p27, @p28, @p29, @p30, @p31, @p32, @p33, @p34, @p35, @p36, @p37, @p38, @p39, @p40, @p41, @p42, @p43, @p44, @p45, @p46, @p47, @p48, @p49, @p50, @p51, @p52, @p53, @p54, @p55, @p56, @p57, @p58, @p59, @p60, @p61, @p62, @p63, @p64, @p65, @p66, @p67, @p68, @p69, @p70, @p71, @p72, @p73, @p74, @p75, @p76, @p77, @p78, @p79, @p80, @p81, @p82, @p83)", Values(x));
        }

        /// <summary>Changes the captions (the table holds one row).</summary>
        public void UpdateContact(Language_Permit x)
        {
            // No WHERE: every row of the table is changed at once.
            DBHelper.Execute("UPDATE language_permit SET `aaxleload` = @p0, `add_application` = @p1, `add1` = @p2, `add2` = @p3, `add3` = @p4, `add4` = @p5, `add5` = @p6, `advg` = @p7, `ainfo` = @p8, `apdetails` = @p9, `app_date_time` = @p10, `attach` = @p11, `axle_config` = @p12, `axle_weight` = @p13, `axleno` = @p14, `axlespace` = @p15, `belnolio` = @p16, `cancel` = @p17, `captcha` = @p18, `cargo_details` = @p19, `cargo_image` = @p20, `cargo_name` = @p21, `certificate` = @p22, `city` = @p23, `comments` = @p24, `country` = @p25, `edit_application` = @p26, `email` = @p27, `escort` = @p28, `ev_reg` = @p29, `ev_type` = @p30, `fax` = @p31, `fee_sur` = @p32, `from` = @p33, `height` = @p34, `ixlero` = @p35, `journey` = @p36, `journey_date` = @p37, `laden` = @p38, `length` = @p39, `load` = @p40, `loadcat` = @p41, `loadinfo` = @p42, `loadtype` = @p43, `mass` = @p44, `mowtc` = @p45, `napplicant` = @p46, `nhauler` = @p47, `no_police` = @p48, `no_vehicle` = @p49, `odrawbar` = @p50, `ofront` = @p51, `oleft` = @p52, `orear` = @p53, `oright` = @p54, `phone1` = @p55, `police` = @p56, `raxleload` = @p57, `route` = @p58, `route_survey` = @p59, `street` = @p60, `submit` = @p61, `t_registration` = @p62, `t_schedule` = @p63, `tanesco` = @p64, `tanroads` = @p65, `telephone` = @p66, `tinfo` = @p67, `to` = @p68, `total_weight` = @p69, `type_cnames` = @p70, `type_vehicle` = @p71, `udocument` = @p72, `uladen` = @p73, `v_cargo_details` = @p74, `v_registration` = @p75, `vconfig` = @p76, `via` = @p77, `view_application` = @p78, `vlease` = @p79, `vrdet` = @p80, `vrdetails` = @p81, `width` = @p82, `zip` = @p83", Values(x));
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Language_Permit x)
        {
            // Names and values alternate: 84 pairs give 168 elements. A pair dropped or swapped
            // moves every later caption into the wrong column.
            return new object[]
            {
                "@p0", x.AAxleLoad,
                "@p1", x.Add_Application,
                "@p2", x.Add1,
                "@p3", x.Add2,
                "@p4", x.Add3,
                "@p5", x.Add4,
                "@p6", x.Add5,
                "@p7", x.Advg,
                "@p8", x.AInfo,
                "@p9", x.APDetails,
                "@p10", x.App_Date_Time,
                "@p11", x.Attach,
                "@p12", x.Axle_Config,
                "@p13", x.Axle_Weight,
                "@p14", x.Axleno,
                "@p15", x.AxleSpace,
                "@p16", x.Belnolio,
                "@p17", x.Cancel,
                "@p18", x.Captcha,
                "@p19", x.Cargo_Details,
                "@p20", x.Cargo_Image,
                "@p21", x.Cargo_Name,
                "@p22", x.Certificate,
                "@p23", x.City,
                "@p24", x.Comments,
                "@p25", x.Country,
                "@p26", x.Edit_Application,
                "@p27", x.Email,
                "@p28", x.Escort,
                "@p29", x.EV_Reg,
                "@p30", x.EV_Type,
                "@p31", x.Fax,
                "@p32", x.Fee_Sur,
                "@p33", x.From,
                "@p34", x.Height,
                "@p35", x.Ixlero,
                "@p36", x.Journey,
                "@p37", x.Journey_Date,
                "@p38", x.Laden,
                "@p39", x.Length,
                "@p40", x.Load,
                "@p41", x.LoadCat,
                "@p42", x.LoadInfo,
                "@p43", x.LoadType,
                "@p44", x.Mass,
                "@p45", x.Mowtc,
                "@p46", x.NApplicant,
                "@p47", x.NHauler,
                "@p48", x.No_Police,
                "@p49", x.No_Vehicle,
                "@p50", x.ODrawbar,
                "@p51", x.OFront,
                "@p52", x.OLeft,
                "@p53", x.ORear,
                "@p54", x.ORight,
                "@p55", x.Phone1,
                "@p56", x.Police,
                "@p57", x.RAxleLoad,
                "@p58", x.Route,
                "@p59", x.Route_Survey,
                "@p60", x.Street,
                "@p61", x.Submit,
                "@p62", x.T_Registration,
                "@p63", x.T_Schedule,
                "@p64", x.Tanesco,
                "@p65", x.Tanroads,
                "@p66", x.Telephone,
                "@p67", x.TInfo,
                "@p68", x.To,
                "@p69", x.Total_Weight,
                "@p70", x.Type_CNames,
                "@p71", x.Type_Vehicle,
                "@p72", x.UDocument,
                "@p73", x.ULaden,
                "@p74", x.V_Cargo_Details,
                "@p75", x.V_Registration,
                "@p76", x.VConfig,
                "@p77", x.Via,
                "@p78", x.View_Application,
                "@p79", x.VLease,
                "@p80", x.VRDet,
                "@p81", x.VRDetails,
                "@p82", x.Width,
                "@p83", x.Zip
            };
        }
    }
}
