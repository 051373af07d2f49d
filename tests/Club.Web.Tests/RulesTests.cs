using DataLayer;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace Club.Web.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    [Collection("club")]
    public class RulesTests
    {
        private readonly ClubFactory factory;

        public RulesTests(ClubFactory factory)
        {
            this.factory = factory;
        }

        private static async Task<string> Text(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task SignInAndRegisterRefuseUnknownUsersWrongPasswordsAndTakenNames()
        {
            HttpClient client = factory.Anonymous();
            string error = (await client.Submit("/Account/Login", "/Account/Login", ("Username", "nikdo"), ("Pasword", "Heslo123"))).Location();
            Assert.StartsWith("/Home/Error", error);
            Assert.Contains("Klient s uživatelským jménem: nikdo nebyl v databázi nalezen", await client.Page(error));

            HttpResponseMessage response = await client.Submit("/Account/Login", "/Account/Login", ("Username", "member"), ("Pasword", "Spatne11"));
            Assert.Contains("Zadali jste špatné uživatelské jméno nebo heslo", await Text(response));

            response = await client.Submit("/Account/Register", "/Account/Register", ("FirstName", "Karel"), ("LastName", "Druhy"),
                ("Email", "karel@klub.cz"), ("UserName", "member"), ("Phone", "777555666"), ("Password", "Karel123"));
            Assert.Contains("V systému již existuje uživatel s uživatelským jménem member", await Text(response));
        }

        [Fact]
        public async Task FormsRefuseWhatTheValidatorsForbid()
        {
            HttpClient staff = await factory.SignIn("boss");
            HttpResponseMessage response = await staff.Submit("/Season/Create", "/Season/Create", ("Start", Http.Day(0)), ("End", Http.Day(10)));
            Assert.Contains("Datum začátku sezóny musí být větší než je aktuální datum", await Text(response));

            DateTime start = DateTime.Today.AddDays(30).AddHours(9);
            response = await staff.Submit("/Events/Create", "/Events/Create", ("Name", "Jarni turnaj"), ("Type", "Tournament"),
                ("Start", start.ToString("s")), ("End", start.AddHours(3).ToString("s")), ("EndOfApplications", start.AddDays(-1).ToString("s")),
                ("OrganizerName", "Jan Novak"), ("OrganizerPhone", "777123456"), ("Venue", "Kurty"));
            Assert.Contains("Pro událost typu turnaj musí být alespoň jeden kurt rezervovaný", await Text(response));

            response = await staff.Submit("/Reservations/CourtAvaibility", "/Reservations/Create", ("Court", "1"),
                ("Start", Http.Day(8) + "T19:00"), ("End", Http.Day(9) + "T09:00"));
            Assert.Contains("Datum konce rezervace musí být stejný den jako je začátek rezervace", await Text(response));
        }

        [Fact]
        public async Task RegisterAndProfileEditTakeCzechCapitalsAndDottedAddresses()
        {
            HttpClient client = factory.Anonymous();
            (string, string)[] person = { ("FirstName", "Ondřej"), ("LastName", "Ďurica"), ("Email", "ondrej.durica2@mail.klub.cz"), ("Phone", "777222444") };
            HttpResponseMessage response = await client.Submit("/Account/Register", "/Account/Register", person.Append(("UserName", "ondrej")).Append(("Password", "Ondra123")).ToArray());
            Assert.Equal("/Home/Client", response.Location());
            Assert.Equal("/Profile", (await client.Submit("/Profile/Edit", "/Profile/Edit", person)).Location());
        }

        [Fact]
        public async Task AChairmanCannotChangeTheRoleOfAnAdministrator()
        {
            HttpClient staff = await factory.SignIn("boss");
            string id = Regex.Match(await staff.Page("/User/Roles?f0=Simon"), "href=\"/User/SetRole/([^\"]+)\"").Groups[1].Value;
            HttpClient chairman = await factory.SignIn("petr");
            Assert.Equal("/User/Roles", (await chairman.Submit("/User/SetRole/" + id, "/User/SetRole", ("ClientID", id), ("RoleName", "Klient"))).Location());
            Assert.Contains("<td>Simon</td><td>Clen</td><td>Admin</td>", await staff.Page("/User/Roles?f0=Simon"));
        }

        [Fact]
        public async Task SortingReservationsByStartOrdersThemByDate()
        {
            HttpClient staff = await factory.SignIn("boss");
            DateTime next = DateTime.Today.AddDays(2).AddMonths(1);
            DateTime later = new DateTime(next.Year, next.Month, 2, 16, 0, 0);
            // The last day of a month, whose day-first text sorts after the later date's.
            DateTime earlier = later.AddDays(-2);
            foreach (DateTime start in new[] { earlier, later })
            {
                Assert.Equal("/Reservations", (await staff.Submit("/Reservations/CourtAvaibility", "/Reservations/Create", ("Court", "2"),
                    ("Start", start.ToString("yyyy-MM-ddTHH:mm")), ("End", start.AddHours(1).ToString("yyyy-MM-ddTHH:mm")))).Location());
            }
            string page = await staff.Page("/Reservations/Index?f4=Bohumil&sort=0&order=asc");
            Assert.InRange(page.IndexOf(earlier.ToString("dd.MM.yyyy HH:mm")), 0, page.IndexOf(later.ToString("dd.MM.yyyy HH:mm")) - 1);
        }

        [Fact]
        public async Task AReservationIsRefusedOnATakenCourt()
        {
            HttpClient member = await factory.SignIn("member");
            string day = Http.Day(6);
            Assert.Equal("/Profile/Reservations", (await member.Submit("/Reservations/CourtAvaibility", "/Reservations/Create",
                ("Court", "3"), ("Start", day + "T14:00"), ("End", day + "T15:00"))).Location());

            string error = (await member.Submit("/Reservations/CourtAvaibility", "/Reservations/Create",
                ("Court", "3"), ("Start", day + "T14:30"), ("End", day + "T15:30"))).Location();
            Assert.Contains("Kurt 3 je v tuto dobu již rezervován", await member.Page(error));
        }

        [Fact]
        public async Task DeletingAMissingReservationShowsTheErrorPage()
        {
            HttpClient member = await factory.SignIn("member");
            string error = (await member.Submit("/Reservations/CourtAvaibility", "/Reservations/Delete/999999")).Location();
            Assert.Contains("Rezervace s ID: 999999 nebyla v databázi nalezena", await member.Page(error));
        }

        [Fact]
        public async Task DeletesRefuseAGetAndAPostWithoutTheAntiforgeryToken()
        {
            using IServiceScope scope = factory.Services.CreateScope();
            DatabaseContext db = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
            User user = new User { UserName = "karolina", FirstName = "Karolina", LastName = "Clen", Email = "karolina@klub.cz", PhoneNumber = "777111333" };
            Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<User>>().CreateAsync(user, ClubFactory.Password)).Succeeded);
            News news = new News { Title = "Zruseno", Text = "Nic", Author = "Bohumil Clen", DateOfPublish = DateTime.Today };
            Membership membership = new Membership { ClientID = user.Id, Type = new MembershipType { Name = "Rocni", Price = 3000, Validity = 365 },
                Price = 3000, Start = DateTime.Today.AddDays(1), End = DateTime.Today.AddDays(366) };
            Reservation reservation = new Reservation { ClientID = user.Id, Court = 1, Start = DateTime.Today.AddDays(58).AddHours(7), End = DateTime.Today.AddDays(58).AddHours(8) };
            db.AddRange(news, membership, reservation);
            db.SaveChanges();
            int season = db.Seasons.First().ID;

            HttpClient staff = await factory.SignIn("boss");
            foreach (string url in new[] { "/News/Delete/" + news.ID, "/User/Delete/" + user.Id, "/Reservations/Delete/" + reservation.ID, "/Reservations/DeleteLongTerm/" + reservation.ID,
                "/Membership/Delete/" + membership.ID, "/Membership/DeleteType/" + membership.MembershipTypeID, "/Season/Delete/" + season, "/Events/Delete/999999",
                "/Application/Delete/999999?EventID=999999", "/Application/DeleteByClient?EventID=999999", "/Application/Create" })
            {
                Assert.Equal(HttpStatusCode.MethodNotAllowed, (await staff.GetAsync(url)).StatusCode);
                Assert.Equal(HttpStatusCode.BadRequest, (await staff.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string>()))).StatusCode);
            }
            db.ChangeTracker.Clear();
            Assert.True(db.News.Any(n => n.ID == news.ID) && db.Users.Any(u => u.Id == user.Id) && db.Reservations.Any(r => r.ID == reservation.ID)
                && db.Memberships.Any(m => m.ID == membership.ID) && db.MembershipTypes.Any(t => t.ID == membership.MembershipTypeID) && db.Seasons.Any(s => s.ID == season));
        }

        [Fact]
        public async Task GetDataClosesDaysOutsideSeasonsAndLetsStaffReserveForOthers()
        {
            JsonElement slot = (await factory.Anonymous().Json("/Reservations/GetData?date=" + Http.Day(70))).GetProperty("courtThree")[0];
            Assert.Equal("closed", slot.GetProperty("avaibility").GetString());
            Assert.Equal("", slot.GetProperty("function").GetString());

            HttpClient staff = await factory.SignIn("boss");
            slot = (await staff.Json("/Reservations/GetData?date=" + Http.Day(7))).GetProperty("courtOne")[0];
            Assert.Equal("ReserveAdmin(\"8:00\",1)", slot.GetProperty("function").GetString());
            string clients = await staff.Page("/User/GetClients");
            Assert.Contains("\"firstName\":\"Olga\"", clients);
            Assert.DoesNotMatch("(?i)passwordHash|securityStamp", clients);
        }

        [Fact]
        public async Task AnEventTakesAMemberOnceAndNoOneAfterItsDeadline()
        {
            HttpClient staff = await factory.SignIn("boss");
            DateTime start = DateTime.Today.AddDays(40).AddHours(10);
            foreach ((string name, DateTime deadline) in new[] { ("Trenink mladeze", start.AddDays(-2)), ("Trenink dospelych", DateTime.Today.AddDays(-1)) })
            {
                Assert.Equal("/Events", (await staff.Submit("/Events/Create", "/Events/Create", ("Name", name), ("Type", "Training"),
                    ("Start", start.ToString("s")), ("End", start.AddHours(2).ToString("s")), ("EndOfApplications", deadline.ToString("s")),
                    ("OrganizerName", "Jan Novak"), ("OrganizerPhone", "777123456"), ("Venue", "Hala"))).Location());
            }
            string events = await factory.Anonymous().Page("/Events");
            string open = Regex.Match(events, "Trenink mladeze</td>.*?/Events/Detail/(\\d+)", RegexOptions.Singleline).Groups[1].Value;
            string closed = Regex.Match(events, "Trenink dospelych</td>.*?/Events/Detail/(\\d+)", RegexOptions.Singleline).Groups[1].Value;

            HttpClient member = await factory.SignIn("member");
            Assert.Equal("/Events", (await member.Submit("/Events/Detail/" + open, "/Application/CreateByClient", ("Application.EventID", open))).Location());
            string error = (await member.Submit("/Events/Detail/" + open, "/Application/CreateByClient", ("Application.EventID", open))).Location();
            Assert.Contains("Uživatel Karel Clen je na tuto událost již přihlášen", await member.Page(error));

            HttpClient guest = factory.Anonymous();
            error = (await guest.Submit("/Account/Login", "/Application/CreateByHost", ("Application.EventID", closed),
                ("Application.FirstName", "Petr"), ("Application.LastName", "Maly"), ("Application.Phone", "777888999"))).Location();
            Assert.Contains("Přihlašování na událost skončilo", await guest.Page(error));
        }
    }
}
