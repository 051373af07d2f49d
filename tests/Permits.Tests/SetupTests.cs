using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    // The setup screens of fees, days, weights, overloads, axles, cargo and categories (Admin and Admin/Employee).
    // Each test makes its own rows with values no seed uses and removes them at the end.
    [Collection("site")]
    public class SetupTests
    {
        static readonly Random Rnd = new Random();

        static long Long(object o) => Convert.ToInt64(o);

        static string Field(Browser b, string id) =>
            Regex.Match(b.Html, @"<input[^>]*name=""[^""]*\$" + id + @"""[^>]*>").Value;

        [Fact]
        public async Task Admin_adds_updates_and_deletes_a_permit_fee_and_keeps_a_fee_in_use_as_history()
        {
            long f1 = Rnd.Next(900000, 949999), f2 = f1 + 50000, f3 = f2 + 50000;
            string app = "T16-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            Assert.Contains("/Admin/SetupFee.aspx\">Permit Fee</a>", b.Html);
            try
            {
                await b.Get("Admin/SetupFee.aspx");
                await b.Post("btnSubmit", ("txtDays", ""));
                Assert.Contains(">Enter the permit fee</span>", b.Html);
                await b.Post("btnSubmit", ("txtDays", "12a"));
                Assert.Contains(">Enter a whole number</span>", b.Html);
                Assert.Equal("", b.Alert);

                await b.Post("btnSubmit", ("txtDays", f1.ToString()));
                Assert.Equal("Permit fee successfully added", b.Alert);
                long id = Long(Db.Scalar("SELECT permit_fee_sno FROM permit_fee WHERE fee = @f", ("@f", f1)));

                await b.Get("Admin/SetupFee.aspx");
                await b.Post("btnDelete");
                Assert.Equal("Please select the permit fee", b.Alert);

                // not yet on an application: the row itself changes
                await b.Select(f1.ToString());
                Assert.Contains("value=\"" + f1 + "\"", Field(b, "txtDays"));
                await b.Post("btnUpdate", ("txtDays", f2.ToString()));
                Assert.Equal("Successfully updated", b.Alert);
                Assert.Equal(f2, Long(Db.Scalar("SELECT fee FROM permit_fee WHERE permit_fee_sno = @id", ("@id", id))));

                // once an application's ticket names it, it can't be deleted, and a change keeps it as history
                Db.Scalar("INSERT INTO weight_ticket_gvm (permit_app_no, pfee) VALUES (@a, @id)", ("@a", app), ("@id", id));
                await b.Get("Admin/SetupFee.aspx");
                await b.Select(f2.ToString());
                await b.Post("btnDelete");
                Assert.Equal("Permit fee is mapped with application, you cannot delete this permit fee", b.Alert);
                await b.Post("btnUpdate", ("txtDays", f3.ToString()));
                Assert.Equal("Successfully updated", b.Alert);
                Assert.Equal("yes", Db.Scalar("SELECT history FROM permit_fee WHERE permit_fee_sno = @id", ("@id", id)));
                Assert.Equal(0L, Long(Db.Scalar("SELECT audit_by FROM permit_fee WHERE fee = @f", ("@f", f3))));

                await b.Get("Admin/SetupFee.aspx");
                Assert.DoesNotContain(">" + f2 + "<", b.Html);
                await b.Select(f3.ToString());
                await b.Post("btnDelete");
                Assert.Equal("Existing permit fee successfully deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM permit_fee WHERE fee = @f", ("@f", f3))));
            }
            finally
            {
                Db.Scalar("DELETE FROM weight_ticket_gvm WHERE permit_app_no = @a", ("@a", app));
                Db.Scalar("DELETE FROM permit_fee WHERE fee IN (@a, @b, @c)", ("@a", f1), ("@b", f2), ("@c", f3));
            }
        }

        [Fact]
        public async Task Admin_adds_and_changes_a_TANESCO_height_and_the_rows_name_the_administrator()
        {
            string h1 = Rnd.Next(900, 999) + ".25", h2 = Rnd.Next(900, 999) + ".75";
            var b = await Browser.Admin();
            try
            {
                await b.Get("Admin/SetupHeight.aspx");
                await b.Post("btnSubmit", ("txtHeight", h1));
                Assert.Equal("Height successfully added", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT audit_by FROM tanesco_height WHERE height = @h", ("@h", h1))));

                await b.Get("Admin/SetupHeight.aspx");
                await b.Select(h1);
                await b.Post("btnUpdate", ("txtHeight", h2));
                Assert.Equal("Successfully updated", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT audit_by FROM tanesco_height_audit WHERE height = @h AND status_flag = 'U'", ("@h", h2))));
            }
            finally
            {
                Db.Scalar("DELETE FROM tanesco_height WHERE height IN (@a, @b)", ("@a", h1), ("@b", h2));
            }
        }

        [Fact]
        public async Task Officer_opens_the_setup_screens_his_rights_give_from_the_menu_and_his_changes_name_him()
        {
            long days = Rnd.Next(400, 900);
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                Assert.Contains("href='SetupDays.aspx'", b.Html);
                Assert.Contains("href='SetupCargo.aspx'", b.Html);

                await b.Get("Admin/Employee/SetupDays.aspx");
                Assert.Contains("ALC - ", b.Html);
                Assert.Contains("btnDelete", b.Html);
                await b.Post("btnSubmit", ("txtDays", days.ToString()));
                Assert.Equal("Number of days successfully added", b.Alert);
                Assert.Equal(2L, Long(Db.Scalar("SELECT audit_by FROM permit_days WHERE valid_days = @d", ("@d", days))));

                // his rights on the overload fee screens let him delete
                await b.Get("Admin/Employee/SetupOLA.aspx");
                Assert.Contains("btnDelete", b.Html);
                await b.Get("Admin/Employee/SetupOLGVM.aspx");
                Assert.Contains("btnDelete", b.Html);

                // the ALC may add and change cargo names but not delete them
                await b.Get("Admin/Employee/SetupCargo.aspx");
                Assert.Contains("btnSubmit", b.Html);
                Assert.DoesNotContain("btnDelete", b.Html);

                // signed out, the screen sends him to sign in again
                await b.Get("Admin/Employee/Logout.aspx");
                await b.Get("Admin/Employee/SetupCargo.aspx");
                Assert.Equal("/Default.aspx", b.Page);
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
                Db.Scalar("DELETE FROM permit_days WHERE valid_days = @d", ("@d", days));
            }
        }

        [Fact]
        public async Task Cargo_names_take_a_load_type_and_refuse_a_duplicate_and_a_name_in_use()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), load = "Load " + tag, cargo = "Cargo " + tag, renamed = "Cargo " + tag + " B";
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/SetupLoad.aspx");
                await b.Post("btnSubmit", ("txtVeh", load));
                Assert.Equal("New cargo name successfully added", b.Alert);
                long loadId = Long(Db.Scalar("SELECT sno FROM load_types WHERE load_name = @n", ("@n", load)));

                await b.Get("Admin/SetupCargo.aspx");
                Assert.Contains(">" + load + "</option>", b.Html);
                await b.Post("btnSubmit", ("txtVeh", cargo));
                Assert.Contains(">Select the load type</span>", b.Html);
                await b.Post("btnSubmit", ("txtVeh", cargo), ("ddlCargo", loadId.ToString()));
                Assert.Equal("New cargo name successfully added", b.Alert);
                await b.Get("Admin/SetupCargo.aspx");
                await b.Post("btnSubmit", ("txtVeh", cargo), ("ddlCargo", loadId.ToString()));
                Assert.Equal("Cargo name is alredy exists, please enter new one", b.Alert);
                Assert.Equal(load, Db.Scalar("SELECT cload FROM cargo_names WHERE cargo = @c", ("@c", cargo)));

                await b.Get("Admin/SetupCargo.aspx");
                await b.Select(cargo);
                Assert.Contains("selected=\"selected\" value=\"" + loadId + "\"", b.Html);
                await b.Post("btnUpdate", ("txtVeh", renamed));
                Assert.Equal("Existing cargo name successfully updated", b.Alert);

                await b.Get("Admin/SetupCargo.aspx");
                await b.Select("Transformer");   // the seeded applications carry it
                await b.Post("btnDelete");
                Assert.Equal("Cargo name is mapped with application, you cannot delete this cargo name", b.Alert);
                await b.Select(renamed);
                await b.Post("btnDelete");
                Assert.Equal("Existing cargo name successfully deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM cargo_names WHERE cargo IN (@a, @b)", ("@a", cargo), ("@b", renamed))));
            }
            finally
            {
                Db.Scalar("DELETE FROM cargo_names WHERE cargo IN (@a, @b)", ("@a", cargo), ("@b", renamed));
                Db.Scalar("DELETE FROM load_types WHERE load_name = @n", ("@n", load));
            }
        }

        [Fact]
        public async Task Dimension_categories_refuse_an_overlapping_width_and_a_category_in_use()
        {
            int from = Rnd.Next(1000, 9000);
            string wFrom = from + ".00", wTo = (from + 1) + ".00";
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/SetupCategory.aspx");
                (string, string)[] yes = { ("rblPR", "yes"), ("rblPolice", "yes"), ("rblEVR", "no"), ("rblAdvg", "no"), ("rblRoute", "yes"), ("txtLFrom", "0"), ("txtLTo", "60") };
                await b.Post("btnSubmit", yes.Concat(new[] { ("txtWFrom", wFrom), ("txtWTo", wTo) }).ToArray());
                Assert.Equal("New category successfully added", b.Alert);
                await b.Get("Admin/SetupCategory.aspx");
                await b.Post("btnSubmit", yes.Concat(new[] { ("txtWFrom", (from + 0.5).ToString()), ("txtWTo", (from + 3).ToString()) }).ToArray());
                Assert.Equal("Width alredy exists, please enter new one", b.Alert);

                // escorts asked for: the number of escort vehicles opens and is kept
                await b.Get("Admin/SetupCategory.aspx");
                await b.Select(wFrom);
                Assert.Contains("disabled", Field(b, "txtNVR"));
                await b.Post("rblEVR", ("rblEVR", "yes"));
                Assert.DoesNotContain("disabled", Field(b, "txtNVR"));
                await b.Post("btnUpdate", ("txtNVR", "2"));
                Assert.Equal("Category data successfully updated", b.Alert);
                Assert.Equal(2L, Long(Db.Scalar("SELECT no_of_escor_veh FROM dimensions_category_master WHERE width_from = @w", ("@w", from))));

                await b.Get("Admin/SetupCategory.aspx");
                await b.Select("3.51");   // the seeded applications' widths fall in it
                await b.Post("btnDelete");
                Assert.Equal("This category mapped with existing permit, you cannot delete this category", b.Alert);
                await b.Select(wFrom);
                await b.Post("btnDelete");
                Assert.Equal("Category data successfully deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM dimensions_category_master WHERE width_from = @w", ("@w", from))));
            }
            finally
            {
                Db.Scalar("DELETE FROM dimensions_category_master WHERE width_from = @w", ("@w", from));
            }
        }

        [Fact]
        public async Task A_gross_mass_overload_fee_starts_on_a_date_not_past_and_refuses_the_same_range_that_day()
        {
            int from = Rnd.Next(700000, 799000);
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/SetupOLGVM.aspx");
                (string, string)[] fee = { ("txtFrom", from.ToString()), ("txtTo", (from + 500).ToString()), ("txtOver", "12.5") };
                await b.Post("btnSubmit", fee.Append(("txtFDate", "2001-01-01")).ToArray());
                Assert.Contains(">The date cannot be before today</span>", b.Html);
                await b.Post("btnSubmit", fee.Append(("txtFDate", "2039-03-01")).ToArray());
                Assert.Equal("New GVM overload successfully added", b.Alert);
                await b.Get("Admin/SetupOLGVM.aspx");
                await b.Post("btnSubmit", new[] { ("txtFrom", (from + 400).ToString()), ("txtTo", (from + 900).ToString()), ("txtOver", "20"), ("txtFDate", "2039-03-01") });
                Assert.Equal("GVM over weight alredy exists, please enter new one", b.Alert);
                await b.Post("btnSubmit", new[] { ("txtFrom", (from + 400).ToString()), ("txtTo", (from + 900).ToString()), ("txtOver", "20"), ("txtFDate", "2039-04-01") });
                Assert.Equal("New GVM overload successfully added", b.Alert);
                Assert.Equal(12.5m, Convert.ToDecimal(Db.Scalar("SELECT charge_amount FROM overload_gvm WHERE over_weight_from = @f", ("@f", from))));

                // a fee no ticket names is deleted
                await b.Get("Admin/SetupOLGVM.aspx");
                await b.Select(from.ToString());
                await b.Post("btnDelete");
                Assert.Equal("GVM overload weight successfully deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM overload_gvm WHERE over_weight_from = @f", ("@f", from))));
            }
            finally
            {
                Db.Scalar("DELETE FROM overload_gvm WHERE over_weight_from IN (@a, @b)", ("@a", from), ("@b", from + 400));
            }
        }

        [Fact]
        public async Task An_axle_configuration_shows_and_changes_its_own_axles_only()
        {
            string vehicle = "Vehicle " + Guid.NewGuid().ToString("N").Substring(0, 6);
            long v = Long(Db.Scalar("INSERT INTO permit_vehicle (vehicle_name, no_registrations) VALUES (@n, 1); SELECT LAST_INSERT_ID()", ("@n", vehicle)));
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                async Task Add(string configuration, string w1, string w2)
                {
                    await b.Get("Admin/SetupAxles.aspx");
                    await b.Post("txtAC", ("ddlCargo", v.ToString()), ("txtAC", configuration));
                    await b.Post("btnSubmit", ("ddlG1", "1"), ("ddlG2", "2"), ("txtAW1", w1), ("txtAW2", w2));
                }
                await Add("1+2", "7000", "15000");
                Assert.Equal("Successfully added", b.Alert);
                await Add("2+2", "11000", "18000");
                Assert.Equal("Successfully added", b.Alert);
                Assert.Equal(29000L, Long(Db.Scalar("SELECT total_gvm FROM axle_master WHERE configuration_type = @v AND axel_configuration = '2+2'", ("@v", v))));
                await Add("2+2", "1", "2");
                Assert.Equal("Axle Configuration already exists, please add new one", b.Alert);

                await b.Get("Admin/SetupAxles.aspx");
                await b.Select(vehicle, "2+2");
                Assert.Contains("value=\"11000\"", Field(b, "txtAW1"));
                Assert.Contains("value=\"18000\"", Field(b, "txtAW2"));
                await b.Post("btnUpdate", ("txtAC", null), ("txtNA", null), ("txtAW1", "12000"));
                Assert.Equal("Successfully Updated", b.Alert);
                string Weights(string c) => string.Join(",", Enumerable.Range(0, 2).Select(i => Db.Scalar(
                    "SELECT d.axel_allowed_weight FROM axle_details d JOIN axle_master m ON m.gvm_cal_sno = d.gvm_cal_sno WHERE m.configuration_type = @v AND m.axel_configuration = @c ORDER BY d.sno LIMIT 1 OFFSET " + i,
                    ("@v", v), ("@c", c))));
                Assert.Equal("12000,18000", Weights("2+2"));
                Assert.Equal("7000,15000", Weights("1+2"));

                await b.Get("Admin/SetupAxles.aspx");
                await b.Select(vehicle, "1+2");
                await b.Post("btnDelete");
                Assert.Equal("Successfully Deleted", b.Alert);
                Assert.Equal(2L, Long(Db.Scalar("SELECT COUNT(*) FROM axle_details d JOIN axle_master m ON m.gvm_cal_sno = d.gvm_cal_sno WHERE m.configuration_type = @v", ("@v", v))));
            }
            finally
            {
                Db.Scalar("DELETE d FROM axle_details d JOIN axle_master m ON m.gvm_cal_sno = d.gvm_cal_sno WHERE m.configuration_type = @v", ("@v", v));
                Db.Scalar("DELETE FROM axle_master WHERE configuration_type = @v", ("@v", v));
                Db.Scalar("DELETE FROM permit_vehicle WHERE vehicle_sno = @v", ("@v", v));
            }
        }

        [Fact]
        public async Task Officer_deletes_a_cargo_weight_and_the_dimension_categories_stay()
        {
            string mass = "Mass " + Guid.NewGuid().ToString("N").Substring(0, 6);
            int from = Rnd.Next(2000000, 90000000);   // above the seeded weights (up to 1,000 t)
            long categories = Long(Db.Scalar("SELECT COUNT(*) FROM dimensions_category_master"));
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/SetupWeight.aspx");
                await b.Post("btnSubmit", ("txtMass", mass), ("txtWFrom", from.ToString()), ("txtWTo", (from + 10).ToString()), ("rblPR", "yes"));
                Assert.Equal("New weight successfully added", b.Alert);
                await b.Get("Admin/Employee/SetupWeight.aspx");
                await b.Post("btnSubmit", ("txtMass", mass + " B"), ("txtWFrom", (from + 5).ToString()), ("txtWTo", (from + 20).ToString()), ("rblPR", "no"));
                Assert.Equal("Width alredy exists, please enter new one", b.Alert);

                // a change that keeps the row's own range is no overlap
                await b.Get("Admin/Employee/SetupWeight.aspx");
                await b.Select(mass);
                await b.Post("btnUpdate", ("rblPR", "no"));
                Assert.Equal("Category data successfully updated", b.Alert);
                Assert.Equal("no", Db.Scalar("SELECT doc1_required FROM mass_weight WHERE mweight = @m", ("@m", mass)));

                await b.Get("Admin/Employee/SetupWeight.aspx");
                await b.Select(mass);
                await b.Post("btnDelete");
                Assert.Equal("Category data successfully deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM mass_weight WHERE mweight = @m", ("@m", mass))));
                Assert.Equal(categories, Long(Db.Scalar("SELECT COUNT(*) FROM dimensions_category_master")));
            }
            finally
            {
                await b.Get("Admin/Employee/Logout.aspx");
                Db.Scalar("DELETE FROM mass_weight WHERE mweight = @m", ("@m", mass));
            }
        }
    }
}
