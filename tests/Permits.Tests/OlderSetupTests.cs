using System;
using System.Threading.Tasks;
using Xunit;

namespace Permits.Tests
{
    // The older add / list / update screens of the setup tables (Admin and Admin/Employee): each list links its add
    // screen and opens the update screen of a row. Each test makes its own rows and removes them at the end.
    [Collection("site")]
    public class OlderSetupTests
    {
        /// <summary>
        /// The eight hex characters of a new GUID keep each run's names apart from rows left by
        /// other runs, e.g. "Bridges 3f9a0c1e".
        /// </summary>
        static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Db.Scalar returns whatever integer type the column yields, so counts and ids are
        /// compared as long.
        /// </summary>
        static long Long(object o) => Convert.ToInt64(o);

        [Fact]
        public async Task Admin_adds_a_department_from_its_list_and_renames_it_refusing_an_empty_or_taken_name()
        {
            // The second name is the rename target; both are removed in the finally block.
            string name = Unique("Bridges"), other = Unique("Ferries");
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/Departments.aspx");
                Assert.Contains("href=\"AddDept.aspx\"", b.Html);
                await b.Get("Admin/AddDept.aspx");
                // An empty name is stopped by the page's validator, which shows its message in a
                // span and raises no alert.
                await b.Post("btnSubmit", ("txtDept", ""));
                Assert.Contains(">Enter the department</span>", b.Html);
                // The trailing space must not yield a second name: the plain name below is refused
                // as taken, and exactly one row matches it.
                await b.Post("btnSubmit", ("txtDept", name + " "));
                Assert.Equal("New department successfully added", b.Alert);
                // After the alert, the page sends the browser back to the list by script.
                Assert.Contains("window.location='Departments.aspx'", b.Html);
                await b.Get("Admin/AddDept.aspx");
                await b.Post("btnSubmit", ("txtDept", name));
                Assert.Equal("Department name is alredy exists, please enter new one", b.Alert);
                Assert.Equal(1L, Long(Db.Scalar("SELECT COUNT(*) FROM department WHERE department_name = @n", ("@n", name))));

                await b.Get("Admin/Departments.aspx");
                // The row is found by the name it shows, and its lnkView postback opens the update
                // screen.
                await b.Post(b.Row(new[] { name }, "lnkView"));
                Assert.Equal("/Admin/UpdateDept.aspx", b.Page);
                Assert.Contains("value=\"" + name + "\"", b.Html);
                // Resubmitting the unchanged name counts as taken, because the row itself already
                // holds it.
                await b.Post("btnSubmit");
                Assert.Equal("Department name is alredy exists, please enter new one", b.Alert);
                await b.Post("btnSubmit", ("txtDept", other));
                Assert.Equal("Existing department successfully updated", b.Alert);
                // The rename replaces the old name rather than adding a row.
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM department WHERE department_name = @n", ("@n", name))));
                await b.Get("Admin/Departments.aspx");
                Assert.Contains(">" + other + "<", b.Html);
            }
            finally
            {
                // Both names are deleted, since the test may stop before or after the rename.
                Db.Scalar("DELETE FROM department WHERE department_name IN (@a, @b)", ("@a", name), ("@b", other));
            }
        }

        [Fact]
        public async Task Officer_renames_a_permit_vehicle_and_moves_its_height_width_range_and_both_keep_what_the_screen_does_not_show()
        {
            string name = Unique("Lowloader"), renamed = Unique("Extendable");
            var b = new Browser();
            await b.SignIn("officer@ministry.example", "Officer@2024");
            try
            {
                await b.Get("Admin/Employee/AddPermitVehicle.aspx");
                // txtNR is the registration count; the update below must keep it at 3 without
                // posting it.
                await b.Post("btnSubmit", ("txtVehicle", name), ("txtNR", "3"));
                Assert.Equal("New vehicle successfully added", b.Alert);
                object id = Db.Scalar("SELECT vehicle_sno FROM permit_vehicle WHERE vehicle_name = @n", ("@n", name));

                await b.Get("Admin/Employee/PermitVehicles.aspx");
                await b.Post(b.Row(new[] { name, "3" }, "lnkView"));
                // Only the name is posted; the count of 3 must survive, as the CONCAT check shows.
                await b.Post("btnSubmit", ("txtVehicle", renamed));
                Assert.Equal("Vehicle successfully updated", b.Alert);
                Assert.Equal(renamed + "|3", Db.Scalar("SELECT CONCAT(vehicle_name, '|', no_registrations) FROM permit_vehicle WHERE vehicle_sno = @id", ("@id", id)));

                await b.Get("Admin/Employee/AdddVehicleHW.aspx");
                await b.Post("btnSubmit", ("ddlCargo", id.ToString()), ("txtVH", "2.5"), ("txtVW", "3.5"));
                Assert.Equal("New vehicle height and width successfully added", b.Alert);
                await b.Get("Admin/Employee/AdddVehicleHW.aspx");
                // A second range for the same vehicle is refused even though the numbers differ,
                // so the check is per vehicle.
                await b.Post("btnSubmit", ("ddlCargo", id.ToString()), ("txtVH", "3"), ("txtVW", "4"));
                Assert.Equal("Vehicle height and width is alredy exists, please enter new one", b.Alert);

                await b.Get("Admin/Employee/PermitVehiclesHW.aspx");
                // The list shows the current vehicle name and two decimals, so 2.5 reads "2.50".
                await b.Post(b.Row(new[] { renamed, "2.50", "3.50" }, "lnkView"));
                // On the update screen the vehicle is shown as text, not as a box.
                Assert.Contains(">" + renamed + "<", b.Html);
                await b.Post("btnSubmit", ("txtVH", "5"), ("txtVW", "6"));
                // The update screen reports the add message; what matters is that the new range
                // stays tied to the same vehicle id.
                Assert.Equal("New vehicle height and width successfully added", b.Alert);
                // Height goes to h_w_from and width to h_w_to: 5 and 6 here.
                Assert.Equal(Long(id), Long(Db.Scalar("SELECT vehicle_sno FROM permit_vehicle_hw WHERE h_w_from = 5 AND h_w_to = 6 AND vehicle_sno = @id", ("@id", id))));
            }
            finally
            {
                // Ranges are found through the vehicle rows, so they must be deleted before those
                // rows.
                Db.Scalar("DELETE h FROM permit_vehicle_hw h JOIN permit_vehicle v ON v.vehicle_sno = h.vehicle_sno WHERE v.vehicle_name IN (@a, @b)", ("@a", name), ("@b", renamed));
                Db.Scalar("DELETE FROM permit_vehicle WHERE vehicle_name IN (@a, @b)", ("@a", name), ("@b", renamed));
                await b.Get("Admin/Employee/Logout.aspx");
            }
        }

        [Fact]
        public async Task Axle_configuration_is_added_with_its_axles_then_changed_and_deleted_unless_an_application_uses_it()
        {
            string type = Unique("Axle Trailer"), app = "T19-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The vehicle type is inserted directly, so this test does not depend on the vehicle
            // screens.
            Db.Scalar("INSERT INTO permit_vehicle (vehicle_name, no_registrations) VALUES (@n, 2)", ("@n", type));
            object vid = Db.Scalar("SELECT vehicle_sno FROM permit_vehicle WHERE vehicle_name = @n", ("@n", type));
            var b = new Browser();
            await b.SignIn("admin@ministry.example", "Admin@2024");
            try
            {
                await b.Get("Admin/AddAxel.aspx");
                // Posting back from txtAC builds one weight box per axle: "1+2" gives txtAW1 and
                // txtAW2, and no_axels = 2.
                await b.Post("txtAC", ("ddlCargo", vid.ToString()), ("txtAC", "1+2"));
                await b.Post("txtAW1", ("txtAW1", "8000"));
                await b.Post("txtAW2", ("txtAW2", "16000"));
                // Each weight box posts back and the total is summed: 8000 + 16000 = 24000.
                Assert.Contains("value=\"24000\"", b.Html);
                await b.Post("btnSubmit");
                Assert.Equal("Successfully added", b.Alert);
                object id = Db.Scalar("SELECT gvm_cal_sno FROM axle_master WHERE configuration_type = @v AND axel_configuration = '1+2' AND no_axels = 2 AND total_gvm = 24000", ("@v", vid));
                // Ordering by sno lists the axles in the order they were saved.
                Assert.Equal("1:8000,2:16000", Db.Scalar("SELECT GROUP_CONCAT(axel_no, ':', axel_allowed_weight ORDER BY sno) FROM axle_details WHERE gvm_cal_sno = @id", ("@id", id)));
                await b.Get("Admin/AddAxel.aspx");
                await b.Post("txtAC", ("ddlCargo", vid.ToString()), ("txtAC", "1+2"));
                // The duplicate check looks only at vehicle and configuration; these weights are
                // never stored.
                await b.Post("btnSubmit", ("txtAW1", "1"), ("txtAW2", "1"), ("txtGVM", "2"));
                Assert.Equal("Axle Configuration already exists, please add new one", b.Alert);

                await b.Get("Admin/Axels.aspx");
                // The list prints the total with a thousands separator: 24000 shows as "24,000".
                await b.Post(b.Row(new[] { type, "1+2", "24,000" }, "lnkView"));
                Assert.Equal("/Admin/UpdateAxel.aspx", b.Page);
                await b.Post("txtAW2", ("txtAW2", "20000"));
                // 8000 + 20000 = 28000.
                Assert.Contains("value=\"28000\"", b.Html);
                await b.Post("btnSubmit");
                Assert.Equal("Successfully Updated", b.Alert);
                // The master total and the axle rows must both change.
                Assert.Equal("28000|1:8000,2:20000", Db.Scalar("SELECT CONCAT(m.total_gvm, '|', GROUP_CONCAT(d.axel_no, ':', d.axel_allowed_weight ORDER BY d.sno)) " +
                    "FROM axle_master m JOIN axle_details d ON d.gvm_cal_sno = m.gvm_cal_sno WHERE m.gvm_cal_sno = @id GROUP BY m.total_gvm", ("@id", id)));

                // the screen names the vehicle type, an application keeps its id
                Db.Scalar("INSERT INTO permit_apply (permit_app_no, cargo_type, axle_configuration) VALUES (@a, @v, '1+2')", ("@a", app), ("@v", vid.ToString()));
                await b.Post("lnkecat");
                await b.Post("btnSubmit", ("txtAW1", "9000"));
                // While an application holds the vehicle id with this configuration, both update
                // and delete are refused and the total stays 28000.
                Assert.Equal("You cannot update this axle configuration, because it is mapped with permit application", b.Alert);
                await b.Post("btnCancel");
                Assert.Equal("You cannot delete this axle configuration, because it is mapped with permit application", b.Alert);
                Assert.Equal(28000L, Long(Db.Scalar("SELECT total_gvm FROM axle_master WHERE gvm_cal_sno = @id", ("@id", id))));

                Db.Scalar("DELETE FROM permit_apply WHERE permit_app_no = @a", ("@a", app));
                // btnCancel is this screen's delete; once the application is gone, the delete goes
                // through and takes the axle rows with it.
                await b.Post("btnCancel");
                Assert.Equal("Successfully Deleted", b.Alert);
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM axle_details WHERE gvm_cal_sno = @id", ("@id", id))));
                Assert.Equal(0L, Long(Db.Scalar("SELECT COUNT(*) FROM axle_master WHERE gvm_cal_sno = @id", ("@id", id))));
            }
            finally
            {
                // Cleanup runs in dependency order: the application, then axle rows, masters and
                // finally the vehicle, all matched by vehicle id.
                Db.Scalar("DELETE FROM permit_apply WHERE permit_app_no = @a", ("@a", app));
                Db.Scalar("DELETE d FROM axle_details d JOIN axle_master m ON m.gvm_cal_sno = d.gvm_cal_sno WHERE m.configuration_type = @v", ("@v", vid));
                Db.Scalar("DELETE FROM axle_master WHERE configuration_type = @v", ("@v", vid));
                Db.Scalar("DELETE FROM permit_vehicle WHERE vehicle_sno = @v", ("@v", vid));
            }
        }
    }
}
