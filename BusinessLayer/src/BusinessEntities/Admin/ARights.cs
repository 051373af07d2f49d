using System;
using BusinessLayer.Common;

namespace BusinessLayer.BusinessEntities.Admin
{
    /// <summary>
    /// A designation's rights on a screen (table access_rights, "Y"/"N" per right) within a module
    /// (table modules: MCode is the module's code). The employee menu and pages read them.
    /// </summary>
    public class ARights
    {
        public string MCode { get; set; }
        public string Add { get; set; }
        public string Update { get; set; }
        public string Delete { get; set; }
        public string View { get; set; }

        const string Columns = "SELECT r.mcode AS MCode, r.r_add AS `Add`, r.r_update AS `Update`, r.r_delete AS `Delete`, r.r_view AS `View` FROM access_rights r ";

        /// <summary>The code of the named module when the designation has any screen in it, else null.</summary>
        static ARights Module(string designation, string module)
        {
            return DBHelper.One<ARights>("SELECT m.code AS MCode FROM access_rights r JOIN modules m ON m.code = r.mcode WHERE r.designation = @d AND m.name = @m AND m.module_status = 'Active' LIMIT 1",
                "@d", designation, "@m", module);
        }

        public ARights GetScreen_EMP_Admin(string designation) { return Module(designation, "Admin"); }

        public ARights GetScreen_EMP_Reports(string designation) { return Module(designation, "Reports"); }

        public ARights GetScreen_EMP_Trans(string designation) { return Module(designation, "Transactions"); }

        public ARights GetScreen_EMP_Flow(string designation) { return Module(designation, "Flow"); }

        /// <summary>The designation's rights on one screen of a module, or null.</summary>
        public ARights GetScreen(string designation, string mcode, string screen)
        {
            return DBHelper.One<ARights>(Columns + "WHERE r.designation = @d AND r.mcode = @m AND r.screen_name = @s", "@d", designation, "@m", mcode, "@s", screen);
        }

        /// <summary>The screen when the designation may use it (any right), else null: the menu shows it then.</summary>
        public ARights GetScreen_IND(string designation, string mcode, string screen)
        {
            return DBHelper.One<ARights>(Columns + "WHERE r.designation = @d AND r.mcode = @m AND r.screen_name = @s AND (r.r_add = 'Y' OR r.r_update = 'Y' OR r.r_delete = 'Y' OR r.r_view = 'Y')",
                "@d", designation, "@m", mcode, "@s", screen);
        }

        /// <summary>The first screen the designation has in a module, or null.</summary>
        public ARights GetScreen_EMP(string designation, string mcode)
        {
            return DBHelper.One<ARights>(Columns + "WHERE r.designation = @d AND r.mcode = @m", "@d", designation, "@m", mcode);
        }

        /// <summary>True when the designation may take the work-flow step (a screen of the flow module).</summary>
        public bool ValidateFlow(string designation, string mcode, string step)
        {
            return GetScreen_IND(designation, mcode, step) != null;
        }

        public ARights GetScreen_REP(string designation, string mcode)
        {
            return GetScreen_EMP(designation, mcode);
        }
    }
}
