using DataLayer;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.IO;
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
    /// One host of the web program for all tests, on a new SQLite file. It adds the users the tests
    /// sign in as (staff "boss" and "simon" in role Admin, the chairman "petr", members "member", "pavel", "olga") and a season from
    /// tomorrow for 60 days.
    /// </summary>
    public class ClubFactory : WebApplicationFactory<PresentationLayer.Program>, IAsyncLifetime
    {
        public const string Password = "Heslo123";
        public const string AdminPassword = "Admin123";

        private readonly string file;

        public ClubFactory()
        {
            file = Path.Combine(Path.GetTempPath(), "club-tests-" + Guid.NewGuid().ToString("N") + ".db");
            Environment.SetEnvironmentVariable("DatabaseProvider", "Sqlite");
            Environment.SetEnvironmentVariable("ConnectionStrings__connection", "Data Source=" + file);
            Environment.SetEnvironmentVariable("AdminPassword", AdminPassword);
        }

        public async Task InitializeAsync()
        {
            using IServiceScope scope = Services.CreateScope();
            UserManager<User> users = scope.ServiceProvider.GetRequiredService<UserManager<User>>();
            foreach ((string name, string first, string role) in new[] { ("boss", "Bohumil", "Admin"), ("simon", "Simon", "Admin"), ("petr", "Petr", "Předseda"), ("member", "Karel", "Klient"), ("pavel", "Pavel", "Klient"), ("olga", "Olga", "Klient") })
            {
                User user = new User { UserName = name, FirstName = first, LastName = "Clen", Email = name + "@klub.cz", PhoneNumber = "777111222" };
                Assert.True((await users.CreateAsync(user, Password)).Succeeded);
                Assert.True((await users.AddToRoleAsync(user, role)).Succeeded);
            }
            DatabaseContext db = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
            db.Seasons.Add(new Season { Start = DateTime.Today.AddDays(1), End = DateTime.Today.AddDays(60) });
            db.SaveChanges();
        }

        async Task IAsyncLifetime.DisposeAsync()
        {
            await base.DisposeAsync();
            foreach (string end in new[] { "", "-wal", "-shm" })
            {
                File.Delete(file + end);
            }
        }

        public HttpClient Anonymous()
        {
            return CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }

        public async Task<HttpClient> SignIn(string user, string password = Password)
        {
            HttpClient client = Anonymous();
            HttpResponseMessage response = await client.Submit("/Account/Login", "/Account/Login", ("Username", user), ("Pasword", password));
            Assert.Contains(response.Location(), new[] { "/", "/Home/Client" });
            return client;
        }
    }

    [CollectionDefinition("club")]
    public class ClubCollection : ICollectionFixture<ClubFactory>
    {
    }

    public static class Http
    {
        public static string Day(int days)
        {
            return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
        }

        /// <summary>GETs a page that must answer 200 and gives its text, HTML entities decoded.</summary>
        public static async Task<string> Page(this HttpClient client, string url)
        {
            HttpResponseMessage response = await client.GetAsync(url);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
        }

        public static async Task<JsonElement> Json(this HttpClient client, string url)
        {
            return JsonDocument.Parse(await client.GetStringAsync(url)).RootElement;
        }

        /// <summary>Posts the fields to action with the antiforgery token of the form on page.</summary>
        public static async Task<HttpResponseMessage> Submit(this HttpClient client, string page, string action, params (string Name, string Value)[] fields)
        {
            string token = Regex.Match(await client.Page(page), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            IEnumerable<KeyValuePair<string, string>> form = fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value))
                .Append(new KeyValuePair<string, string>("__RequestVerificationToken", token));
            return await client.PostAsync(action, new FormUrlEncodedContent(form));
        }

        /// <summary>The path and query a redirect points to.</summary>
        public static string Location(this HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Uri location = response.Headers.Location;
            return location.IsAbsoluteUri ? location.PathAndQuery : location.OriginalString;
        }
    }
}
