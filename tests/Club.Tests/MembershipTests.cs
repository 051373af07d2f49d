using BusinessLayer;
using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Club.Tests
{
    public class MembershipTests
    {
        [Fact]
        public void AMembershipTakesItsEndFromItsTypeAndMayNotOverlapAnother()
        {
            using var club = new ClubServices();
            User member = club.NewUser("clen");
            var memberships = club.Get<IMembershipManagement>();
            var type = new MembershipType { Name = "Měsíční", Price = 300, Validity = 30 };
            Assert.Equal("Ok", memberships.CreateType(type));
            Assert.Equal(MembershipErrors.DuplicateType("Měsíční"), memberships.CreateType(new MembershipType { Name = "Měsíční", Price = 400, Validity = 31 }));

            DateTime start = DateTime.Today.AddDays(2);
            Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 300, Start = start }).Result);
            Assert.StartsWith("Uživateli nelze nastavit členství", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = 1, Price = 150, Start = start.AddDays(29) }).Result);

            Membership stored = memberships.GetClientMemeberships(member.Id).Single();
            Assert.Equal(start.AddDays(30), stored.End);
            Assert.Equal(Membership.MembershipState.Active, stored.State);
        }

        [Fact]
        public void ASeasonLongMembershipEndsWithTheSeason()
        {
            using var club = new ClubServices();
            Season season = club.OpenSeason(DateTime.Today.AddDays(-5), DateTime.Today.AddDays(100));
            User member = club.NewUser("sezona");
            var memberships = club.Get<IMembershipManagement>();
            var type = new MembershipType { Name = "Sezónní", Price = 2000, AllSeasonValidity = true };
            memberships.CreateType(type);

            Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 2000, Start = DateTime.Today.AddDays(1) }).Result);
            Assert.Equal(season.End, memberships.GetClientMemeberships(member.Id).Single().End);
        }

        /// <summary>
        /// The watcher opens its own context with no options, which reads the same settings as the
        /// web host: here the environment variables point it at a SQLite file.
        /// </summary>
        [Fact]
        public void TheWatcherExpiresEndedMembershipsAndReactivatesCurrentOnes()
        {
            string file = Path.Combine(Path.GetTempPath(), "club-watcher-" + Guid.NewGuid() + ".db");
            Environment.SetEnvironmentVariable("DatabaseProvider", "Sqlite");
            Environment.SetEnvironmentVariable("ConnectionStrings__connection", "Data Source=" + file);
            const string admin = "429bb3f0-0f1b-423e-a802-7143cbf9765c";
            DateTime today = DateTime.Today;
            using (var context = new DatabaseContext())
            {
                context.Database.EnsureCreated();
                context.Memberships.AddRange(
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-40), End = today.AddDays(-1), State = Membership.MembershipState.Active },
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-5), End = today.AddDays(5), State = Membership.MembershipState.Expired },
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-5), End = today.AddDays(5), State = Membership.MembershipState.Waiting });
                context.SaveChanges();
            }

            typeof(MembershipWatcher).GetMethod("CheckMembership", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null });

            using (var context = new DatabaseContext())
            {
                Assert.Equal(new[] { Membership.MembershipState.Expired, Membership.MembershipState.Active, Membership.MembershipState.Waiting },
                    context.Memberships.OrderBy(m => m.ID).Select(m => m.State).ToArray());
            }
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(file);
        }
    }
}
