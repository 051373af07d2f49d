using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Club.Web.Tests
{
    /// <summary>
    /// One test a job of the web program, each through its pages and forms over HTTP.
    /// </summary>
    [Collection("club")]
    public class JobsTests
    {
        private readonly ClubFactory factory;

        public JobsTests(ClubFactory factory)
        {
            this.factory = factory;
        }

        [Fact]
        public async Task AdminReplacesTheDefaultPasswordAtFirstSignIn()
        {
            HttpClient client = factory.Anonymous();
            string change = (await client.Submit("/Account/Login", "/Account/Login", ("Username", "admin"), ("Pasword", ClubFactory.AdminPassword))).Location();
            Assert.StartsWith("/Account/ChangeDefaultPassword/", change);

            HttpResponseMessage response = await client.Submit(change, change, ("ClientID", change.Split('/').Last()),
                ("OldPassword", ClubFactory.AdminPassword), ("NewPassword", "Spravce99"), ("ConfirmedNewPassword", "Spravce99"));
            Assert.Equal("/", response.Location());
            await client.Page("/User/Index");
            await factory.SignIn("admin", "Spravce99");
        }

        [Fact]
        public async Task RegisterMakesASignedInMember()
        {
            HttpClient client = factory.Anonymous();
            HttpResponseMessage response = await client.Submit("/Account/Register", "/Account/Register", ("FirstName", "Jana"), ("LastName", "Nova"),
                ("Email", "jana@klub.cz"), ("UserName", "jana"), ("Phone", "777222333"), ("Password", "Jana1234"));
            Assert.Equal("/Home/Client", response.Location());
            Assert.Contains("Vítejte, Jana Nova", await client.Page("/Home/Client"));
        }

        [Fact]
        public async Task NewsWrittenByStaffIsListedAndShown()
        {
            HttpClient staff = await factory.SignIn("boss");
            HttpResponseMessage response = await staff.Submit("/News/Create", "/News/Create", ("Title", "Letni turnaj"), ("Text", "Prihlasky do patku."));
            Assert.Equal("/News", response.Location());

            HttpClient reader = factory.Anonymous();
            string detail = Regex.Match(await reader.Page("/News"), "href=\"(/News/Detail/\\d+)\">Letni turnaj<").Groups[1].Value;
            string page = await reader.Page(detail);
            Assert.Contains("Prihlasky do patku.", page);
            Assert.Contains("Bohumil Clen", page);
        }

        [Fact]
        public async Task ASeasonOpensItsCourtsInGetData()
        {
            HttpClient staff = await factory.SignIn("boss");
            HttpResponseMessage response = await staff.Submit("/Season/Create", "/Season/Create", ("Start", Http.Day(100)), ("End", Http.Day(130)));
            Assert.Equal("/Season", response.Location());

            JsonElement court = (await factory.Anonymous().Json("/Reservations/GetData?date=" + Http.Day(110))).GetProperty("courtOne");
            Assert.Equal(23, court.GetArrayLength());
            Assert.All(court.EnumerateArray(), slot =>
            {
                Assert.Equal("free", slot.GetProperty("avaibility").GetString());
                Assert.Equal("NotSignIn()", slot.GetProperty("function").GetString());
            });
        }

        [Fact]
        public async Task AMemberReservesAFreeCourt()
        {
            HttpClient member = await factory.SignIn("member");
            string day = Http.Day(5);
            HttpResponseMessage response = await member.Submit("/Reservations/CourtAvaibility", "/Reservations/Create",
                ("Court", "2"), ("Start", day + "T10:00"), ("End", day + "T11:00"), ("Info", "trenink"));
            Assert.Equal("/Profile/Reservations", response.Location());

            JsonElement[] slots = (await member.Json("/Reservations/GetData?date=" + day)).GetProperty("courtTwo").EnumerateArray().ToArray();
            Assert.Equal("empty", slots[4].GetProperty("avaibility").GetString());
            Assert.Equal("Reserve(\"9:30\",2)", slots[3].GetProperty("function").GetString());
            Assert.Contains(DateTime.Today.AddDays(5).ToString("dd.MM.yyyy") + " 10:00", await member.Page("/Profile/Reservations"));
        }

        [Fact]
        public async Task MembersAndGuestsApplyToAnEventMadeByStaff()
        {
            HttpClient staff = await factory.SignIn("boss");
            DateTime start = DateTime.Today.AddDays(20).AddHours(9);
            HttpResponseMessage response = await staff.Submit("/Events/Create", "/Events/Create", ("Name", "Podzimni turnaj"), ("Type", "Tournament"),
                ("Start", start.ToString("s")), ("End", start.AddHours(8).ToString("s")), ("EndOfApplications", start.AddDays(-5).ToString("s")),
                ("OrganizerName", "Jan Novak"), ("OrganizerPhone", "777123456"), ("Venue", "Kurty klubu"), ("EntryFee", "200 Kc"), ("CourtOne", "true"));
            Assert.Equal("/Events", response.Location());
            string id = Regex.Match(await factory.Anonymous().Page("/Events"), "Podzimni turnaj</td>.*?/Events/Detail/(\\d+)", RegexOptions.Singleline).Groups[1].Value;
            string detail = "/Events/Detail/" + id;

            HttpClient member = await factory.SignIn("member");
            Assert.Equal("/Events", (await member.Submit(detail, "/Application/CreateByClient", ("Application.EventID", id))).Location());
            Assert.Contains("Na událost jste přihlášen", await member.Page(detail));
            Assert.Equal("/Events", (await factory.Anonymous().Submit(detail, "/Application/CreateByHost", ("Application.EventID", id),
                ("Application.FirstName", "Petr"), ("Application.LastName", "Maly"), ("Application.Phone", "777888999"))).Location());

            string applications = await staff.Page("/Events/DetailAdmin/" + id);
            Assert.Contains("<td>Karel</td><td>Clen</td>", applications);
            Assert.Contains("<td>Petr</td><td>Maly</td>", applications);
            // The court the event books is listed to staff, with no client.
            Assert.Contains("<td>Ano</td><td></td>", await staff.Page("/Reservations/Index"));
        }

        [Fact]
        public async Task StaffMakesAMembershipTypeAndAMembership()
        {
            HttpClient staff = await factory.SignIn("boss");
            HttpResponseMessage response = await staff.Submit("/Membership/CreateType", "/Membership/CreateType", ("Type", "Mesicni"), ("Price", "400"), ("Validity", "30"));
            Assert.Equal("/Membership/Types", response.Location());
            string type = Regex.Match(await staff.Page("/Membership/Types"), "Mesicni</td>.*?/Membership/EditType/(\\d+)", RegexOptions.Singleline).Groups[1].Value;

            string member = Regex.Match(await staff.Page("/Membership/Create"), "value=\"([^\"]+)\">member<").Groups[1].Value;
            response = await staff.Submit("/Membership/Create", "/Membership/Create", ("ClientID", member), ("TypeID", type), ("Start", Http.Day(1)));
            Assert.Equal("/Membership", response.Location());

            string list = await staff.Page("/Membership");
            Assert.Contains("<td>Karel Clen</td><td>Mesicni</td><td>400</td>", list);
            Assert.Contains(DateTime.Today.AddDays(31).ToString("dd.MM.yyyy"), list);
        }

        [Fact]
        public async Task StaffEditsASeasonLongMembershipType()
        {
            HttpClient staff = await factory.SignIn("boss");
            HttpResponseMessage response = await staff.Submit("/Membership/CreateType", "/Membership/CreateType", ("Type", "Sezonni"), ("Price", "2000"), ("AllSeason", "true"));
            Assert.Equal("/Membership/Types", response.Location());
            string type = Regex.Match(await staff.Page("/Membership/Types"), "Sezonni</td>.*?/Membership/EditType/(\\d+)", RegexOptions.Singleline).Groups[1].Value;

            Assert.Matches("checked=\"checked\"[^>]*name=\"AllSeason\"", await staff.Page("/Membership/EditType/" + type));
            response = await staff.Submit("/Membership/EditType/" + type, "/Membership/EditType", ("ID", type), ("Type", "Sezonni"), ("Price", "2500"), ("AllSeason", "true"));
            Assert.Equal("/Membership/Types", response.Location());
            Assert.Contains("<td>Sezonni</td><td>2500</td><td>0</td><td>Ano</td>", await staff.Page("/Membership/Types"));
        }

        [Fact]
        public async Task StaffEditsAnEventAndKeepsTheCourtsItBooks()
        {
            HttpClient staff = await factory.SignIn("boss");
            DateTime start = DateTime.Today.AddDays(25).AddHours(9);
            (string, string)[] fields = { ("Type", "Training"), ("Start", start.ToString("s")), ("End", start.AddHours(4).ToString("s")),
                ("OrganizerName", "Jan Novak"), ("OrganizerPhone", "777123456"), ("Venue", "Kurty klubu"), ("CourtThree", "true") };
            Assert.Equal("/Events", (await staff.Submit("/Events/Create", "/Events/Create", fields.Append(("Name", "Zimni kemp")).ToArray())).Location());
            string id = Regex.Match(await staff.Page("/Events"), "Zimni kemp</td>.*?/Events/Detail/(\\d+)", RegexOptions.Singleline).Groups[1].Value;

            string form = await staff.Page("/Events/Edit/" + id);
            Assert.Matches("checked=\"checked\"[^>]*name=\"CourtThree\"", form);
            Assert.DoesNotMatch("checked=\"checked\"[^>]*name=\"Court(One|Two)\"", form);
            HttpResponseMessage response = await staff.Submit("/Events/Edit/" + id, "/Events/Edit", fields.Append(("Name", "Zimni kemp mladeze")).Append(("EventID", id)).ToArray());
            Assert.Equal("/Events/Detail/" + id, response.Location());
            Assert.Equal("empty", (await staff.Json("/Reservations/GetData?date=" + Http.Day(25))).GetProperty("courtThree")[2].GetProperty("avaibility").GetString());
        }

        [Fact]
        public async Task StaffCreatesAUserSetsItsRoleAndDeletesIt()
        {
            HttpClient staff = await factory.SignIn("boss");
            string password = (await staff.Submit("/User/Create", "/User/Create", ("FirstName", "Tomas"), ("LastName", "Dvorak"), ("Email", "tomas@klub.cz"),
                ("UserName", "tomas"), ("Phone", "777333444"), ("GeneratePassword", "true"))).Location();
            Assert.StartsWith("/User/ClientPassword?password=", password);
            Assert.StartsWith("/Account/ChangeDefaultPassword/", (await factory.Anonymous().Submit("/Account/Login", "/Account/Login",
                ("Username", "tomas"), ("Pasword", password.Split('=')[1]))).Location());

            string id = Regex.Match(await staff.Page("/User/Roles?f0=Tomas"), "<td>Tomas</td><td>Dvorak</td><td>Klient</td><td><a [^>]*href=\"/User/SetRole/([^\"]+)\"").Groups[1].Value;
            HttpResponseMessage response = await staff.Submit("/User/SetRole/" + id, "/User/SetRole", ("ClientID", id), ("RoleName", "Správce"));
            Assert.Equal("/User/Roles", response.Location());
            Assert.Contains("<td>Tomas</td><td>Dvorak</td><td>Správce</td>", await staff.Page("/User/Roles?f0=Tomas"));

            Assert.Equal("/User", (await staff.Submit("/User/Detail/" + id, "/User/Delete/" + id)).Location());
            Assert.DoesNotContain("<td>Tomas</td>", await staff.Page("/User/Roles?f0=Tomas"));
        }

        [Fact]
        public async Task StaffSetsAUsersPassword()
        {
            HttpClient staff = await factory.SignIn("boss");
            string id = Regex.Match(await staff.Page("/User/Index?f0=Olga"), "href=\"/Account/ChangePassword/([^\"]+)\"").Groups[1].Value;
            string page = "/Account/ChangePassword/" + id;
            Assert.Equal("/User/Detail/" + id, (await staff.Submit(page, page, ("ClientID", id), ("NewPassword", "Olga4321"))).Location());
            await factory.SignIn("olga", "Olga4321");
        }

        [Fact]
        public async Task AMemberEditsTheProfileAndChangesThePassword()
        {
            HttpClient client = await factory.SignIn("pavel");
            HttpResponseMessage response = await client.Submit("/Profile/Edit", "/Profile/Edit", ("FirstName", "Pavel"), ("LastName", "Novy"),
                ("Phone", "777444555"), ("Email", "pavel@klub.cz"));
            Assert.Equal("/Profile", response.Location());
            Assert.Contains("Pavel Novy", await client.Page("/Profile"));

            response = await client.Submit("/Profile/ChangePassword", "/Profile/ChangePassword", ("OldPassword", ClubFactory.Password),
                ("NewPassword", "Pavel999"), ("ConfirmedNewPassword", "Pavel999"));
            Assert.Equal("/Profile", response.Location());
            await factory.SignIn("pavel", "Pavel999");
        }

        [Fact]
        public async Task AMemberOpeningAStaffPageGetsTheUnauthorizedPage()
        {
            HttpClient member = await factory.SignIn("member");
            string location = (await member.GetAsync("/User/Index")).Location();
            Assert.StartsWith("/Home/Unauthorized", location);
            Assert.Contains("K této stránce nemáte oprávnění", await member.Page(location));
        }
    }
}
