using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    /// <summary>
    /// Setup of the organisation: departments, designations, regions, modules, employees and their delegation, and the screens
    /// a designation may open (the employee menu reads them). Each test makes its own rows and takes them away again.
    /// </summary>
    [Collection("site")]
    public class OrganisationTests
    {
        static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8);

        static string Mobile() => "2557" + new Random().Next(0, 100000000).ToString("D8");

        static string Option(Browser b, string text) =>
            Regex.Match(b.Html, "<option[^>]*value=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</option>").Groups[1].Value;

        /// <summary>The record value of the region grid's row that shows the text (an obout grid, not a GridView as Browser.Row reads).</summary>
        static string Region(Browser b, string text) =>
            Regex.Match(Regex.Split(b.Html, "<tr").First(r => r.Contains(">" + text + "<")), "value=\"(\\d+)\"").Groups[1].Value;

        static object Value(string sql, string key) => Db.Scalar(sql, ("@k", key));

        static void Forget(string designation, string email)
        {
            Db.Scalar("DELETE FROM access_rights WHERE designation = @d", ("@d", designation));
            Db.Scalar("DELETE FROM assign_screens WHERE designation = @d", ("@d", designation));
            Db.Scalar("DELETE FROM designation WHERE desig = @d", ("@d", designation));
            Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
        }

        static string NewEmployee(string u, string designation, int statusCode, string mobile = null) =>
            Db.NewEmployee(designation, statusCode, "Person " + u, mobile ?? Mobile());

        [Fact]
        public async Task Registered_employee_finds_the_screen_granted_to_his_designation_and_loses_it_when_taken_back()
        {
            string u = Unique(), desig = "Clerk" + u, dept = "Records " + u, email = "emp" + u + "@ministry.example";
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupDesignation.aspx");
                await admin.Post("btnSubmit", ("txtVeh", desig));
                Assert.Equal("New designation name successfully added", admin.Alert);
                await admin.Get("Admin/SetupDept.aspx");
                await admin.Post("btnSubmit", ("txtDept", dept));

                var before = DateTime.UtcNow.AddSeconds(-1);
                await admin.Get("Admin/Registration.aspx");
                await admin.Post("btnReg", ("txtEmpno", "E-" + u), ("txtFullName", "Neema " + u), ("ddlDesignation", desig), ("ddlDepartment", Option(admin, dept)),
                    ("txtEmailID", email), ("txtPwd", "Welcome@1"), ("txtConfirm", "Welcome@1"), ("txtWork", Mobile()));
                Assert.Equal("New user successfully added", admin.Alert);
                string mail = SiteFixture.Since(SiteFixture.MailDir, before).Single(m => m.Contains(email));
                Assert.Contains("Password : Welcome@1", mail);

                await admin.Get("Admin/SetupAssign.aspx");
                await admin.Post("ddlDesig", ("ddlDesig", Option(admin, desig)));
                await admin.Post("btnSubmit", ("chkDept", "on"));
                Assert.Equal("Assign screens successfully added", admin.Alert);

                var emp = new Browser();
                await emp.SignIn(email, "Welcome@1");
                Assert.Contains("href='SetupDept.aspx'", emp.Html);
                await emp.Get("Admin/Employee/SetupDept.aspx");
                await emp.Post("btnSubmit", ("txtDept", dept + " B"));
                Assert.Equal("New department successfully added", emp.Alert);
                await emp.Get("Admin/Employee/Logout.aspx");

                await admin.Get("Admin/SetupAssign.aspx");
                await admin.Post("ddlDesig", ("ddlDesig", Option(admin, desig)));
                Assert.Matches("chkDept\"[^>]*checked=\"checked\"", admin.Html);
                await admin.Post("btnUpdate", ("chkDept", null));
                Assert.Equal("Assign screens successfully updated", admin.Alert);

                await emp.SignIn(email, "Welcome@1");
                Assert.Equal("/Admin/Employee/Dashboard.aspx", emp.Page);
                Assert.DoesNotContain("href='SetupDept.aspx'", emp.Html);
                await emp.Get("Admin/Employee/Logout.aspx");
            }
            finally
            {
                Forget(desig, email);
                Db.Scalar("DELETE FROM department WHERE department_name LIKE @d", ("@d", dept + "%"));
            }
        }

        [Fact]
        public async Task Registration_refuses_a_known_email_mobile_or_designation_and_empty_fields()
        {
            string u = Unique(), desig = "Desk" + u, dept = "Stores " + u, mobile = Mobile(), email = "new" + u + "@ministry.example";
            Db.Scalar("INSERT INTO designation (desig, desig_name, status_codes) VALUES (@d, @d, 0)", ("@d", desig));
            Db.Scalar("INSERT INTO department (department_name) VALUES (@n)", ("@n", dept));
            string holder = NewEmployee(u, desig, 0, mobile);
            var admin = await Browser.Admin();
            try
            {
                async Task Register(string address, string phone)
                {
                    await admin.Get("Admin/Registration.aspx");
                    await admin.Post("btnReg", ("txtEmpno", "R-" + u), ("txtFullName", "Asha " + u), ("ddlDesignation", desig), ("ddlDepartment", Option(admin, dept)),
                        ("txtEmailID", address), ("txtPwd", "Welcome@1"), ("txtConfirm", "Welcome@1"), ("txtWork", phone));
                }
                await Register("officer@ministry.example", Mobile());
                Assert.Equal("Email already exists, Please enter new one", admin.Alert);
                await Register(email, mobile);
                Assert.Equal("Mobile already exists, Please enter new one", admin.Alert);
                await Register(email, Mobile());
                Assert.Equal("Designation already exists, Please enter new one", admin.Alert);
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM emp_details WHERE email_id = @k", email)));

                await admin.Get("Admin/Registration.aspx");
                await admin.Post("btnReg", ("txtFullName", "Asha " + u));
                Assert.Contains(">Enter the employee number<", admin.Html);
                Assert.Contains(">Select the designation<", admin.Html);
                Assert.Contains(">Enter the e-mail<", admin.Html);
                Assert.Equal("", admin.Alert);
            }
            finally
            {
                Forget(desig, holder);
                Db.Scalar("DELETE FROM department WHERE department_name = @d", ("@d", dept));
            }
        }

        [Fact]
        public async Task Screens_assigned_to_a_designation_become_its_rights_and_UpdateScreens_takes_them_back()
        {
            // The weighbridge operators sign in to the permit check, not to the employee menu; their rights are put back at the end.
            string saved = Db.Scalar("SELECT GROUP_CONCAT(CONCAT_WS('|', sno, mcode, screen_name, r_add, r_update, r_delete, r_view) SEPARATOR ';') " +
                                     "FROM access_rights WHERE designation = 'Weighbridge'") as string;
            Db.Scalar("DELETE FROM assign_screens WHERE designation = 'Weighbridge'");
            long Has(string screen) => Convert.ToInt64(Value("SELECT COUNT(*) FROM access_rights WHERE designation = 'Weighbridge' AND screen_name = @k", screen));
            var anonymous = new Browser();
            await anonymous.Get("Admin/UpdateScreens.aspx?desig=" + SiteFixture.Id("Weighbridge"));
            Assert.Equal("/Default.aspx", anonymous.Page);
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/AssignScreens.aspx");
                await admin.Post("ddlDesig", ("ddlDesig", "13"));
                Assert.Equal("/Admin/AssignScreens.aspx", admin.Page);
                await admin.Post("btnSubmit", ("chkOpt$20", "Weighbridge Verification"), ("chkOpt$21", "Outbox"));
                Assert.Equal("Assign screens successfully added", admin.Alert);
                Assert.Equal(1L, Has("Outbox"));
                Assert.Equal("M03", Value("SELECT mcode FROM access_rights WHERE designation = 'Weighbridge' AND screen_name = @k", "Outbox"));

                await admin.Get("Admin/AssignScreens.aspx");
                await admin.Post("ddlDesig", ("ddlDesig", "13"));
                Assert.Equal("/Admin/UpdateScreens.aspx", admin.Page);
                Assert.Matches("chkOpt\\$21\"[^>]*checked=\"checked\"", admin.Html);
                await admin.Post("btnSubmit", ("chkOpt$21", null));
                Assert.Equal(0L, Has("Outbox"));
                Assert.Equal(1L, Has("Weighbridge Verification"));
            }
            finally
            {
                Db.Scalar("DELETE FROM assign_screens WHERE designation = 'Weighbridge'");
                Db.Scalar("DELETE FROM access_rights WHERE designation = 'Weighbridge'");
                foreach (var f in (saved ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('|')))
                    Db.Scalar("INSERT INTO access_rights (sno, designation, mcode, screen_name, r_add, r_update, r_delete, r_view) VALUES (@n, 'Weighbridge', @m, @s, @a, @u, @d, @v)",
                        ("@n", f[0]), ("@m", f[1]), ("@s", f[2]), ("@a", f[3]), ("@u", f[4]), ("@d", f[5]), ("@v", f[6]));
            }
        }

        [Fact]
        public async Task Department_is_renamed_and_deleted_but_kept_while_an_employee_belongs_to_it()
        {
            string u = Unique(), name = "Roads " + u, renamed = "Bridges " + u, email = null;
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupDept.aspx");
                await admin.Post("btnSubmit", ("txtDept", name));
                Assert.Equal("New department successfully added", admin.Alert);
                await admin.Post("btnSubmit", ("txtDept", name));
                Assert.Equal("Department name is alredy exists, please enter new one", admin.Alert);

                await admin.Get("Admin/SetupDept.aspx");
                await admin.Select(name);
                Assert.Contains("value=\"" + name + "\"", admin.Html);
                await admin.Post("btnUpdate", ("txtDept", renamed));
                Assert.Equal("Existing department successfully updated", admin.Alert);
                object id = Value("SELECT deptid FROM department WHERE department_name = @k", renamed);

                email = NewEmployee(u, "Nobody" + u, 0);
                Db.Scalar("UPDATE emp_details SET dept_id = @d WHERE email_id = @e", ("@d", id), ("@e", email));
                await admin.Get("Admin/SetupDept.aspx");
                await admin.Select(renamed);
                await admin.Post("btnDelete");
                Assert.Equal("Department name is mapped with employee, you cannot delete this department", admin.Alert);

                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
                await admin.Post("btnDelete");
                Assert.Equal("Existing department successfully deleted", admin.Alert);
                Assert.Null(Value("SELECT deptid FROM department WHERE department_name = @k", renamed));
            }
            finally
            {
                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
                Db.Scalar("DELETE FROM department WHERE department_name IN (@a, @b)", ("@a", name), ("@b", renamed));
            }
        }

        [Fact]
        public async Task Renaming_a_designation_keeps_its_status_code()
        {
            string u = Unique(), desig = "Desk" + u;
            Db.Scalar("INSERT INTO designation (desig, desig_name, status_codes) VALUES (@d, @d, 9)", ("@d", desig));
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupDesignation.aspx");
                await admin.Select(desig);
                await admin.Post("btnUpdate", ("txtVeh", desig + "X"));
                Assert.Equal("Existing designation name successfully updated", admin.Alert);
                Assert.Equal(9, Convert.ToInt32(Value("SELECT status_codes FROM designation WHERE desig = @k", desig + "X")));
            }
            finally
            {
                Db.Scalar("DELETE FROM designation WHERE desig IN (@d, @x)", ("@d", desig), ("@x", desig + "X"));
            }
        }

        [Fact]
        public async Task Region_is_chosen_in_its_grid_and_updated_but_kept_while_a_station_lies_in_it()
        {
            string u = Unique().ToUpper();
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupRegion.aspx");
                await admin.Post("btnSubmit", ("txtRegion", "Reg " + u), ("rblStatus", "Active"));
                Assert.Equal("Successfully Created", admin.Alert);

                await admin.Get("Admin/SetupRegion.aspx");
                await admin.Post(null, ("obGridUsrDet", Region(admin, "REG " + u)));
                Assert.Contains("value=\"REG " + u + "\"", admin.Html);
                await admin.Post("btnUpdate", ("txtRegion", "Lake " + u), ("rblStatus", "InActive"));
                Assert.Equal("Successfully Updated", admin.Alert);
                Assert.NotNull(Value("SELECT regionid FROM region WHERE region_name = @k", "LAKE " + u));

                // an inactive region stays in the grid, to be set active again
                await admin.Get("Admin/SetupRegion.aspx");
                await admin.Post(null, ("obGridUsrDet", Region(admin, "LAKE " + u)));
                await admin.Post("btnUpdate", ("txtRegion", "Lake " + u), ("rblStatus", "Active"));
                Assert.Equal("Active", Value("SELECT region_status FROM region WHERE region_name = @k", "LAKE " + u));

                await admin.Get("Admin/SetupRegion.aspx");   // Dar es Salaam holds the Kimara station
                await admin.Post(null, ("obGridUsrDet", Region(admin, "Dar es Salaam")));
                await admin.Post("btnDelete");
                Assert.Equal("Region is in use, cannot be deleted", admin.Alert);
            }
            finally
            {
                Db.Scalar("DELETE FROM region WHERE region_name IN (@a, @b)", ("@a", "REG " + u), ("@b", "LAKE " + u));
            }
        }

        [Fact]
        public async Task Modules_roles_and_activities_keep_their_codes_and_names_when_their_status_changes()
        {
            string u = Unique();
            var admin = await Browser.Admin();
            async Task AddThenDeactivate(string page, string nameBox, string name, params (string, string)[] more)
            {
                await admin.Get(page);
                await admin.Post("btnSubmit", new[] { (nameBox, name), ("rbStatus", "Active") }.Concat(more).ToArray());
                await admin.Get(page);
                await admin.Select(name);
                await admin.Post("btnUpdate", ("rbStatus", "InActive"));
                Assert.Equal("Successfully updated", admin.Alert);
            }
            try
            {
                await AddThenDeactivate("Admin/SetupModules.aspx", "txtname", "Mod" + u);
                Assert.Equal("InActive", Value("SELECT module_status FROM modules WHERE name = @k AND code IS NOT NULL", "Mod" + u));
                await AddThenDeactivate("Admin/SetupRoles.aspx", "txtRole", "Role" + u);
                Assert.Equal("InActive", Value("SELECT role_status FROM roles WHERE descr = @k", "Role" + u));
                await AddThenDeactivate("Admin/SetupActivity.aspx", "txtaname", "Act" + u, ("ddlmodule", "1"));
                Assert.Equal("Admin", Value("SELECT mname FROM activities WHERE descr = @k AND activity_status = 'InActive'", "Act" + u));

                await admin.Get("Admin/SetupActivity.aspx");
                await admin.Post("btnSubmit", ("txtaname", "Act" + u), ("ddlmodule", "1"));
                Assert.Equal("Activity name is already exists,please enter new one", admin.Alert);
            }
            finally
            {
                Db.Scalar("DELETE FROM modules WHERE name = @k", ("@k", "Mod" + u));
                Db.Scalar("DELETE FROM roles WHERE descr = @k", ("@k", "Role" + u));
                Db.Scalar("DELETE FROM activities WHERE descr = @k", ("@k", "Act" + u));
            }
        }

        [Fact]
        public async Task Updating_an_employee_keeps_him_active_and_refuses_a_mobile_in_use()
        {
            string u = Unique(), mobile = Mobile(), other = Mobile();
            string email = NewEmployee(u, "Nobody" + u, 0, mobile);
            Db.Scalar("INSERT INTO department (department_name) VALUES (@n)", ("@n", "Yard " + u));
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/EmpUsers.aspx");
                await admin.Post(admin.Row(new[] { "Person " + u }, "lnkView"));
                Assert.Equal("/Admin/UpdateEmp.aspx", admin.Page);
                await admin.Post("btnReg", ("ddlDepartment", Option(admin, "Yard " + u)), ("txtWork", mobile));
                Assert.Equal("Mobile already exists, Please enter new one", admin.Alert);

                await admin.Post("btnReg", ("txtFullName", "Renamed " + u), ("ddlDepartment", Option(admin, "Yard " + u)), ("txtWork", other));
                Assert.Equal("Employee information successfully updated", admin.Alert);
                Assert.Equal("Renamed " + u + "|" + other + "|Active|Yard " + u,
                    Value("SELECT CONCAT_WS('|', full_name, mobile_number, emp_active, department) FROM emp_details WHERE email_id = @k", email));
            }
            finally
            {
                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
                Db.Scalar("DELETE FROM department WHERE department_name = @d", ("@d", "Yard " + u));
            }
        }

        [Fact]
        public async Task Admin_deletes_an_employee_and_the_mail_server_settings_stay()
        {
            string u = Unique(), email = NewEmployee(u, "Clerk" + u, 0);
            object smtp = Db.Scalar("SELECT COUNT(*) FROM smtp_settings");
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupUser.aspx");
                await admin.Select("Person " + u);
                await admin.Post("btnDelete");
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM emp_details WHERE email_id = @k", email)));
                Assert.Equal(smtp, Db.Scalar("SELECT COUNT(*) FROM smtp_settings"));
            }
            finally
            {
                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
            }
        }

        [Fact]
        public async Task Police_user_gets_his_region_station_and_weighbridge_and_signs_in_to_the_permit_check()
        {
            string u = Unique(), email = "p" + u + "@ministry.example";
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/SetupWP.aspx");
                await admin.Post("ddlRegion", ("ddlRegion", "1"));
                await admin.Post("ddlWBS", ("ddlWBS", "1"));
                await admin.Post("btnSubmit", ("txtEmpno", "P-" + u), ("txtFullName", "Police Officer"), ("ddlDesignation", "Police"), ("txtEmailID", email),
                    ("txtPwd", "Welcome@1"), ("txtConfirm", "Welcome@1"), ("txtWork", Mobile()), ("ddlWB", "WB01"));
                Assert.Equal("New user successfully added", admin.Alert);

                var police = new Browser();
                await police.SignIn(email, "Welcome@1");
                Assert.Equal("/Pcheck/SearchPermit.aspx", police.Page);
                Assert.Contains("Dar es Salaam: Kimara: Kimara Weighbridge", police.Html);
                await police.Get("Admin/Employee/Logout.aspx");

                await admin.Get("Admin/SetupWP.aspx");
                await admin.Select("P-" + u);
                await admin.Post("btnDelete");
                Assert.Equal(0L, Convert.ToInt64(Value("SELECT COUNT(*) FROM emp_details WHERE email_id = @k", email)));
            }
            finally
            {
                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
            }
        }

        [Fact]
        public async Task Police_user_is_added_while_no_mail_server_is_set_up()
        {
            string u = Unique(), email = "p" + u + "@ministry.example";
            object live = Db.Scalar("SELECT GROUP_CONCAT(sno) FROM smtp_settings WHERE history IS NULL OR history != 'yes'");
            var admin = await Browser.Admin();
            try
            {
                Db.Scalar("UPDATE smtp_settings SET history = 'yes' WHERE FIND_IN_SET(sno, @s)", ("@s", live));
                await admin.Get("Admin/SetupWP.aspx");
                await admin.Post("ddlRegion", ("ddlRegion", "1"));
                await admin.Post("ddlWBS", ("ddlWBS", "1"));
                await admin.Post("btnSubmit", ("txtEmpno", "P-" + u), ("txtFullName", "Police Officer"), ("ddlDesignation", "Police"), ("txtEmailID", email),
                    ("txtPwd", "Welcome@1"), ("txtConfirm", "Welcome@1"), ("txtWork", Mobile()), ("ddlWB", "WB01"));
                Assert.Equal(1L, Convert.ToInt64(Value("SELECT COUNT(*) FROM emp_details WHERE email_id = @k", email)));
            }
            finally
            {
                Db.Scalar("UPDATE smtp_settings SET history = NULL WHERE FIND_IN_SET(sno, @s)", ("@s", live));
                Db.Scalar("DELETE FROM emp_details WHERE email_id = @e", ("@e", email));
            }
        }

        [Fact]
        public async Task Desk_is_handed_to_another_employee_from_today_and_taken_back()
        {
            string u = Unique();
            string from = NewEmployee(u, "DeskA" + u, 9), to = NewEmployee(u + "b", "DeskB" + u, 10);
            object fromId = Value("SELECT emp_details_id FROM emp_details WHERE email_id = @k", from), toId = Value("SELECT emp_details_id FROM emp_details WHERE email_id = @k", to);
            var admin = await Browser.Admin();
            try
            {
                await admin.Get("Admin/AssignUser.aspx");
                await admin.Post("ddlFUser", ("ddlFUser", fromId.ToString()));
                await admin.Post("btnReg", ("ddlTUser", toId.ToString()), ("txtFDate", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd")), ("txtTDate", DateTime.Today.ToString("yyyy-MM-dd")));
                Assert.Contains(">The from date cannot be in the past<", admin.Html);
                await admin.Post("btnReg", ("ddlTUser", toId.ToString()), ("txtFDate", DateTime.Today.ToString("yyyy-MM-dd")), ("txtTDate", DateTime.Today.AddDays(3).ToString("yyyy-MM-dd")));
                Assert.Equal("Assign user successfully added", admin.Alert);
                Assert.Equal("InActive", Value("SELECT emp_status FROM emp_details WHERE email_id = @k", from));
                Assert.Equal("10,9", Value("SELECT assign_designation FROM emp_details WHERE email_id = @k", to));

                await admin.Get("Admin/AssignUser.aspx");
                await admin.Post(admin.Row(new[] { "Person " + u }, "lnkView"));
                Assert.Equal("Assigned user successfully deleted", admin.Alert);
                Assert.Equal("Active", Value("SELECT emp_status FROM emp_details WHERE email_id = @k", from));
            }
            finally
            {
                Db.Scalar("DELETE FROM assign_user WHERE assign_from = @f", ("@f", fromId));
                Db.Scalar("DELETE FROM emp_details WHERE email_id IN (@a, @b)", ("@a", from), ("@b", to));
            }
        }
    }
}
