using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// The screens and work-flow steps assigned to a designation, "yes" per item (table assign_screens, one row a designation);
    /// saving them also sets the designation's access rights (ARights), which the menus and pages read.
    /// </summary>
    public class Assign
    {
        public string A_Payment_DSE { get; set; }
        public string A_Permit_DSE { get; set; }
        public string A_Users { get; set; }
        public string Archive { get; set; }
        public string Assign_Screens { get; set; }
        public string Assign_User { get; set; }
        public string Audit_Trail { get; set; }
        public string Cargo_Names { get; set; }
        public string Change_Password { get; set; }
        /// <summary>
        /// Desig is an item like the others (the Admin "Designation" screen). It is not the key:
        /// Designation is.
        /// </summary>
        public string Desig { get; set; }
        public string Designation { get; set; }
        public string Dynamic_Reports { get; set; }
        public string Email_Text { get; set; }
        public string FWD_ADS_ALE { get; set; }
        public string FWD_ALE_ALC { get; set; }
        public string FWD_DM_PS { get; set; }
        public string FWD_DPS_DSE { get; set; }
        public string FWD_DSE_ADS { get; set; }
        public string FWD_Minister_DM { get; set; }
        public string FWD_Minister_PS { get; set; }
        public string FWD_PS_DPS { get; set; }
        public string FWD_PS_DSE { get; set; }
        public string Invoice_Validity { get; set; }
        public string Language { get; set; }
        public string Misc1 { get; set; }
        public string Misc2 { get; set; }
        public string Misc3 { get; set; }
        public string Misc4 { get; set; }
        public string Misc5 { get; set; }
        public string Misc6 { get; set; }
        public string Misc7 { get; set; }
        public string Misc8 { get; set; }
        public string Misc9 { get; set; }
        public string Outbox { get; set; }
        public string R_ADS_DSE { get; set; }
        public string R_ALC_ALE { get; set; }
        public string R_ALE_ADS { get; set; }
        /// <summary>
        /// The lower-case r must stay as it is. Given finds properties by this exact name, and the
        /// SELECT aliases map to it.
        /// </summary>
        public string r_DM_Minister { get; set; }
        public string R_DSE_DPS { get; set; }
        public string R_DSE_PS { get; set; }
        public string R_PS_DM { get; set; }
        public string R_PS_Minister { get; set; }
        public string R_Transporter_DSE { get; set; }
        public string Reports { get; set; }
        public string S_Axle_Overload { get; set; }
        public string S_Axles { get; set; }
        public string S_Categories { get; set; }
        public string S_Depts { get; set; }
        public string S_Employees { get; set; }
        public string S_GVM_Overload { get; set; }
        public string S_P_Days { get; set; }
        public string S_P_Fees { get; set; }
        public string S_P_Surcharge { get; set; }
        public string S_P_Vehicles { get; set; }
        public string S_S_Vehicles { get; set; }
        public string S_TANESCO_Height { get; set; }
        public string Search_Permit_PO_WB { get; set; }
        public string SMS_Set { get; set; }
        public string SMS_Text { get; set; }
        public string SMTP_Set { get; set; }
        /// <summary>
        /// Status_ID is the only item that is not a "yes"/"no" flag. It is stored as it is and
        /// gives no screen.
        /// </summary>
        public int Status_ID { get; set; }
        public string T_Use { get; set; }
        public string Transporter_Details { get; set; }

        public bool ValidateAssign(string designation)
        {
            // This is true when assign_screens already has a row for the designation.
            return DBHelper.Exists("SELECT sno FROM assign_screens WHERE designation = @d", "@d", designation);
        }

        public Assign GetScreens(string designation)
        {
            // Each alias must equal a property name so the row maps onto Assign. Returns null when
            // the designation has no row.
            return DBHelper.One<Assign>("SELECT `a_payment_dse` AS `A_Payment_DSE`, `a_permit_dse` AS `A_Permit_DSE`, `a_users` AS `A_Users`, `archive` AS `Archive`, `assign_screens` AS `Assign_Screens`, `assign_user` AS `Assign_User`, `audit_trail` AS `Audit_Trail`, `cargo_names` AS `Cargo_Names`, `change_password` AS `Change_Password`, `desig` AS `Desig`, `designation` AS `Designation`, `dynamic_reports` AS `Dynamic_Reports`, `email_text` AS `Email_Text`, `fwd_ads_ale` AS `FWD_ADS_ALE`, `fwd_ale_alc` AS `FWD_ALE_ALC`, `fwd_dm_ps` AS `FWD_DM_PS`, `fwd_dps_dse` AS `FWD_DPS_DSE`, `fwd_dse_ads` AS `FWD_DSE_ADS`, `fwd_minister_dm` AS `FWD_Minister_DM`, `fwd_minister_ps` AS `FWD_Minister_PS`, `fwd_ps_dps` AS `FWD_PS_DPS`, `fwd_ps_dse` AS `FWD_PS_DSE`, `invoice_validity` AS `Invoice_Validity`, `language` AS `Language`, `misc1` AS `Misc1`, `misc2` AS `Misc2`, `misc3` AS `Misc3`, `misc4` AS `Misc4`, `misc5` AS `Misc5`, `misc6` AS `Misc6`, `misc7` AS `Misc7`, `misc8` AS `Misc8`, `misc9` AS `Misc9`, `outbox` AS `Outbox`, `r_ads_dse` AS `R_ADS_DSE`, `r_alc_ale` AS `R_ALC_ALE`, `r_ale_ads` AS `R_ALE_ADS`, `r_dm_minister` AS `r_DM_Minister`, `r_dse_dps` AS `R_DSE_DPS`, `r_dse_ps` AS `R_DSE_PS`, `r_ps_dm` AS `R_PS_DM`, `r_ps_minister` AS `R_PS_Minister`, `r_transporter_dse` AS `R_Transporter_DSE`, `reports` AS `Reports`, `s_axle_overload` AS `S_Axle_Overload`, `s_axles` AS `S_Axles`, `s_categories` AS `S_Categories`, `s_depts` AS `S_Depts`, `s_employees` AS `S_Employees`, `s_gvm_overload` AS `S_GVM_Overload`, `s_p_days` AS `S_P_Days`, `s_p_fees` AS `S_P_Fees`, `s_p_surcharge` AS `S_P_Surcharge`, `s_p_vehicles` AS `S_P_Vehicles`, `s_s_vehicles` AS `S_S_Vehicles`, `s_tanesco_height` AS `S_TANESCO_Height`, `search_permit_po_wb` AS `Search_Permit_PO_WB`, `sms_set` AS `SMS_Set`, `sms_text` AS `SMS_Text`, `smtp_set` AS `SMTP_Set`, `status_id` AS `Status_ID`, `t_use` AS `T_Use`, `transporter_details` AS `Transporter_Details` FROM assign_screens WHERE designation = @d", "@d", designation);
        }

        public void AddAssign(Assign x)
        {
            // Values(x) supplies @p0 to @p62 in this column order, so a new column needs a new
            // pair in Values at the matching number.
            DBHelper.Execute("INSERT INTO assign_screens (`a_payment_dse`, `a_permit_dse`, `a_users`, `archive`, `assign_screens`, `assign_user`, `audit_trail`, `cargo_names`, `change_password`, `desig`, `designation`, `dynamic_reports`, `email_text`, `fwd_ads_ale`, `fwd_ale_alc`, `fwd_dm_ps`, `fwd_dps_dse`, `fwd_dse_ads`, `fwd_minister_dm`, `fwd_minister_ps`, `fwd_ps_dps`, `fwd_ps_dse`, `invoice_validity`, `language`, `misc1`, `misc2`, `misc3`, `misc4`, `misc5`, `misc6`, `misc7`, `misc8`, `misc9`, `outbox`, `r_ads_dse`, `r_alc_ale`, `r_ale_ads`, `r_dm_minister`, `r_dse_dps`, `r_dse_ps`, `r_ps_dm`, `r_ps_minister`, `r_transporter_dse`, `reports`, `s_axle_overload`, `s_axles`, `s_categories`, `s_depts`, `s_employees`, `s_gvm_overload`, `s_p_days`, `s_p_fees`, `s_p_surcharge`, `s_p_vehicles`, `s_s_vehicles`, `s_tanesco_height`, `search_permit_po_wb`, `sms_set`, `sms_text`, `smtp_set`, `status_id`, `t_use`, `transporter_details`) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22, @p23, @p24, @p25, @p26, @p27, @p28, @p29, @p30, @p31, @p32, @p33, @p34, @p35, @p36, @p37, @p38, @p39, @p40, @p41, @p42, @p43, @p44, @p45, @p46, @p47, @p48, @p49, @p50, @p51, @p52, @p53, @p54, @p55, @p56, @p57, @p58, @p59, @p60, @p61, @p62)", Values(x));
            // There is no earlier assignment, so this only grants and never takes a screen away.
            Rights(x, null);
        }

        /// <summary>Replaces the designation's assignments.</summary>
        public void UpdateAssign(Assign x)
        {
            // The old row has to be read before the UPDATE. Afterwards it would already hold the
            // new values, and no withdrawn screen could be found.
            Assign old = GetScreens(x.Designation);
            // @p10 (Designation) appears only in WHERE, so the designation itself is never changed
            // here.
            DBHelper.Execute("UPDATE assign_screens SET `a_payment_dse` = @p0, `a_permit_dse` = @p1, `a_users` = @p2, `archive` = @p3, `assign_screens` = @p4, `assign_user` = @p5, `audit_trail` = @p6, `cargo_names` = @p7, `change_password` = @p8, `desig` = @p9, `dynamic_reports` = @p11, `email_text` = @p12, `fwd_ads_ale` = @p13, `fwd_ale_alc` = @p14, `fwd_dm_ps` = @p15, `fwd_dps_dse` = @p16, `fwd_dse_ads` = @p17, `fwd_minister_dm` = @p18, `fwd_minister_ps` = @p19, `fwd_ps_dps` = @p20, `fwd_ps_dse` = @p21, `invoice_validity` = @p22, `language` = @p23, `misc1` = @p24, `misc2` = @p25, `misc3` = @p26, `misc4` = @p27, `misc5` = @p28, `misc6` = @p29, `misc7` = @p30, `misc8` = @p31, `misc9` = @p32, `outbox` = @p33, `r_ads_dse` = @p34, `r_alc_ale` = @p35, `r_ale_ads` = @p36, `r_dm_minister` = @p37, `r_dse_dps` = @p38, `r_dse_ps` = @p39, `r_ps_dm` = @p40, `r_ps_minister` = @p41, `r_transporter_dse` = @p42, `reports` = @p43, `s_axle_overload` = @p44, `s_axles` = @p45, `s_categories` = @p46, `s_depts` = @p47, `s_employees` = @p48, `s_gvm_overload` = @p49, `s_p_days` = @p50, `s_p_fees` = @p51, `s_p_surcharge` = @p52, `s_p_vehicles` = @p53, `s_s_vehicles` = @p54, `s_tanesco_height` = @p55, `search_permit_po_wb` = @p56, `sms_set` = @p57, `sms_text` = @p58, `smtp_set` = @p59, `status_id` = @p60, `t_use` = @p61, `transporter_details` = @p62 WHERE designation = @p10", Values(x));
            // Rights compares the new items with old, granting screens now "yes" and removing
            // those no longer "yes".
            Rights(x, old);
        }

        /// <summary>
        /// The access right each item stands for: the module and the screen name that the employee menu and the
        /// pages look up in access_rights, then the items that give it (two steps of the work flow can share one).
        /// </summary>
        static readonly string[][] Screens =
        {
            new[] { "Flow", "Forward to ALE", "FWD_ALE_ALC" }, new[] { "Flow", "Forward to ADS", "FWD_ADS_ALE" },
            new[] { "Flow", "Return to ALC", "R_ALC_ALE" }, new[] { "Flow", "Forward to DSE", "FWD_DSE_ADS" },
            new[] { "Flow", "Return to ALE", "R_ALE_ADS" }, new[] { "Flow", "Approve for Payment", "A_Payment_DSE" },
            new[] { "Flow", "Approve/Issue Permit", "A_Permit_DSE" }, new[] { "Flow", "Forward to DPS", "FWD_DPS_DSE" },
            new[] { "Flow", "Forward to PS", "FWD_PS_DSE", "FWD_PS_DPS" }, new[] { "Flow", "Return to ADS", "R_ADS_DSE" },
            new[] { "Flow", "Return to Transporter", "R_Transporter_DSE" }, new[] { "Flow", "Return to DSE", "R_DSE_DPS", "R_DSE_PS" },
            new[] { "Flow", "Fowrard to Deputy Minister", "FWD_DM_PS" }, new[] { "Flow", "Forward to Minister", "FWD_Minister_PS", "FWD_Minister_DM" },
            new[] { "Flow", "Return to PS", "R_PS_DM", "R_PS_Minister" }, new[] { "Flow", "Return to Deputy Minister", "r_DM_Minister" },
            new[] { "Flow", "Forward to Senior Engineer", "Misc4" }, new[] { "Flow", "Return to Senior Engineer", "Misc5" },
            new[] { "Transactions", "Weighbridge Verification", "Search_Permit_PO_WB" }, new[] { "Transactions", "Outbox", "Outbox" },
            new[] { "Transactions", "Assign User", "Assign_User" }, new[] { "Transactions", "Assign User (Admin)", "A_Users" },
            new[] { "Transactions", "Transporter Activation", "Transporter_Details" }, new[] { "Transactions", "Change Password", "Change_Password" },
            new[] { "Transactions", "Audit Trail", "Audit_Trail" }, new[] { "Transactions", "Access Rights", "Assign_Screens" },
            new[] { "Transactions", "Archive", "Archive" }, new[] { "Transactions", "Reconciliation", "Misc1" },
            new[] { "Transactions", "Cancel Invoice", "Misc2" }, new[] { "Transactions", "Resend Control No", "Misc9" },
            new[] { "Admin", "Category", "S_Categories" }, new[] { "Admin", "Department", "S_Depts" }, new[] { "Admin", "Axles Configuration", "S_Axles" },
            new[] { "Admin", "Overload Fee for Axles", "S_Axle_Overload" }, new[] { "Admin", "Overload Fee for GVM", "S_GVM_Overload" },
            new[] { "Admin", "Permit Vehicle", "S_P_Vehicles" }, new[] { "Admin", "Escort Vehicle", "S_S_Vehicles" }, new[] { "Admin", "Users", "S_Employees" },
            new[] { "Admin", "Permit Fee", "S_P_Fees" }, new[] { "Admin", "Permit Surcharge", "S_P_Surcharge" }, new[] { "Admin", "Permit Validity", "S_P_Days" },
            new[] { "Admin", "TANESCO Height", "S_TANESCO_Height" }, new[] { "Admin", "Cargo", "Cargo_Names" }, new[] { "Admin", "Invoice Validity", "Invoice_Validity" },
            new[] { "Admin", "Designation", "Desig" }, new[] { "Admin", "Email Text", "Email_Text" }, new[] { "Admin", "SMS Text", "SMS_Text" },
            new[] { "Admin", "SMTP Settings", "SMTP_Set" }, new[] { "Admin", "SMS Settings", "SMS_Set" }, new[] { "Admin", "Terms of Use", "T_Use" },
            new[] { "Admin", "Language", "Language" }, new[] { "Admin", "Groups", "Misc3" }, new[] { "Admin", "Cargo by Weight", "Misc6" },
            new[] { "Admin", "Permitted Overhang", "Misc7" }, new[] { "Admin", "Notifications", "Misc8" },
            new[] { "Reports", "Reports", "Reports" }, new[] { "Reports", "Dynamic Reports", "Dynamic_Reports" }
        };

        /// <summary>
        /// Writes the assignment into the access rights that the employee menu and pages read: a screen given by an
        /// item that is "yes" gets every right (a row the designation already has stays as it is); a screen whose item
        /// was "yes" before (old) and is not now is taken away, so it leaves the menu at the next page. Rights of items a
        /// page does not show stay as they are.
        /// </summary>
        static void Rights(Assign x, Assign old)
        {
            // Each screen is written with its own statement, one after another.
            foreach (string[] s in Screens)
            {
                // A screen shared by two steps is granted when either item is "yes". For example,
                // FWD_PS_DSE "no" and FWD_PS_DPS "yes" still grant "Forward to PS".
                if (Given(x, s))
                {
                    // The module code is looked up by name among Active modules, and the lowest
                    // sno wins if names repeat. No active module means nothing is inserted. NOT
                    // EXISTS checks designation and screen name only, so an existing row keeps its
                    // rights even if they are "N".
                    DBHelper.Execute("INSERT INTO access_rights (designation, mcode, screen_name, r_add, r_update, r_delete, r_view) SELECT @d, m.code, @s, 'Y', 'Y', 'Y', 'Y' FROM modules m "
                        + "WHERE m.name = @m AND m.module_status = 'Active' AND NOT EXISTS (SELECT 1 FROM access_rights r WHERE r.designation = @d AND r.screen_name = @s) ORDER BY m.sno LIMIT 1",
                        "@d", x.Designation, "@m", s[0], "@s", s[1]);
                }
                else if (old != null && Given(old, s))
                {
                    // The row is removed by designation and screen name in whatever module it
                    // sits. This runs only when old had the screen, so rows granted elsewhere
                    // while the item was not "yes" stay.
                    DBHelper.Execute("DELETE FROM access_rights WHERE designation = @d AND screen_name = @s", "@d", x.Designation, "@s", s[1]);
                }
            }
        }

        /// <summary>True when one of the items that give the screen is "yes".</summary>
        static bool Given(Assign x, string[] screen)
        {
            // Every name from index 2 on must be a property of Assign, because GetProperty returns
            // null for an unknown name and the call on it throws.
            bool given = false;
            for (int i = 2; i < screen.Length; i++)
            {
                // Only the exact text "yes" counts, so "Yes" or null does not. Once one item is
                // "yes", || skips reading the rest.
                given = given || (string)typeof(Assign).GetProperty(screen[i]).GetValue(x) == "yes";
            }
            return given;
        }

        /// <summary>The values of @p0, @p1, ... in the order of the INSERT's and UPDATE's columns.</summary>
        static object[] Values(Assign x)
        {
            // Entries alternate as parameter name then value, and @pN must match the Nth column of
            // the INSERT. @p10 is the key used by the UPDATE's WHERE.
            return new object[]
            {
                "@p0", x.A_Payment_DSE,
                "@p1", x.A_Permit_DSE,
                "@p2", x.A_Users,
                "@p3", x.Archive,
                "@p4", x.Assign_Screens,
                "@p5", x.Assign_User,
                "@p6", x.Audit_Trail,
                "@p7", x.Cargo_Names,
                "@p8", x.Change_Password,
                "@p9", x.Desig,
                "@p10", x.Designation,
                "@p11", x.Dynamic_Reports,
                "@p12", x.Email_Text,
                "@p13", x.FWD_ADS_ALE,
                "@p14", x.FWD_ALE_ALC,
                "@p15", x.FWD_DM_PS,
                "@p16", x.FWD_DPS_DSE,
                "@p17", x.FWD_DSE_ADS,
                "@p18", x.FWD_Minister_DM,
                "@p19", x.FWD_Minister_PS,
                "@p20", x.FWD_PS_DPS,
                "@p21", x.FWD_PS_DSE,
                "@p22", x.Invoice_Validity,
                "@p23", x.Language,
                "@p24", x.Misc1,
                "@p25", x.Misc2,
                "@p26", x.Misc3,
                "@p27", x.Misc4,
                "@p28", x.Misc5,
                "@p29", x.Misc6,
                "@p30", x.Misc7,
                "@p31", x.Misc8,
                "@p32", x.Misc9,
                "@p33", x.Outbox,
                "@p34", x.R_ADS_DSE,
                "@p35", x.R_ALC_ALE,
                "@p36", x.R_ALE_ADS,
                "@p37", x.r_DM_Minister,
                "@p38", x.R_DSE_DPS,
                "@p39", x.R_DSE_PS,
                "@p40", x.R_PS_DM,
                "@p41", x.R_PS_Minister,
                "@p42", x.R_Transporter_DSE,
                "@p43", x.Reports,
                "@p44", x.S_Axle_Overload,
                "@p45", x.S_Axles,
                "@p46", x.S_Categories,
                "@p47", x.S_Depts,
                "@p48", x.S_Employees,
                "@p49", x.S_GVM_Overload,
                "@p50", x.S_P_Days,
                "@p51", x.S_P_Fees,
                "@p52", x.S_P_Surcharge,
                "@p53", x.S_P_Vehicles,
                "@p54", x.S_S_Vehicles,
                "@p55", x.S_TANESCO_Height,
                "@p56", x.Search_Permit_PO_WB,
                "@p57", x.SMS_Set,
                "@p58", x.SMS_Text,
                "@p59", x.SMTP_Set,
                "@p60", x.Status_ID,
                "@p61", x.T_Use,
                "@p62", x.Transporter_Details
            };
        }
    }
}
