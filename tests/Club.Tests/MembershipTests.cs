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
            Assert.Equal(Membership.MembershipState.Waiting, stored.State);

            // One that starts before a held membership and ends inside it overlaps too, created or edited.
            const string collision = "Uživateli nelze nastavit členství, protože již má nastavéné členství na tuto dobu";
            Assert.Equal(collision, memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 300, Start = start.AddDays(-5) }).Result);
            Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 300, Start = start.AddDays(40) }).Result);
            // Edited as the Edit page does it: the stored membership with a new start.
            Membership later = memberships.GetByID(memberships.GetClientMemeberships(member.Id).Max(m => m.ID).ToString());
            later.Start = start.AddDays(-5);
            Assert.Equal(collision, memberships.Edit(later).Result);
            Assert.Equal(new[] { start, start.AddDays(40) }, club.Get<DatabaseContext>().Memberships.AsNoTracking().Where(m => m.ClientID == member.Id).OrderBy(m => m.Start).Select(m => m.Start));
        }

        [Fact]
        public void ASeasonLongMembershipEndsWithTheSeasonItStartsIn()
        {
            using var club = new ClubServices();
            Season season = club.OpenSeason(DateTime.Today.AddDays(-5), DateTime.Today.AddDays(100));
            Season next = club.OpenSeason(DateTime.Today.AddDays(101), DateTime.Today.AddDays(300));
            User member = club.NewUser("sezona");
            var memberships = club.Get<IMembershipManagement>();
            var type = new MembershipType { Name = "Sezónní", Price = 2000, AllSeasonValidity = true };
            memberships.CreateType(type);

            Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 2000, Start = DateTime.Today.AddDays(1) }).Result);
            Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 2000, Start = DateTime.Today.AddDays(150) }).Result);
            const string closed = "Uživateli nelze nastavit členství, protože v tuto dobu není otevřená sezóna";
            Assert.Equal(closed, memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = type.ID, Price = 2000, Start = DateTime.Today.AddDays(400) }).Result);
            int first = memberships.GetClientMemeberships(member.Id).Min(m => m.ID);
            Assert.Equal(closed, memberships.Edit(new Membership { ID = first, Client = member, ClientID = member.Id, MembershipTypeID = type.ID, Price = 2000, Start = DateTime.Today.AddDays(400) }).Result);
            Assert.Equal(new[] { season.End, next.End }, memberships.GetClientMemeberships(member.Id).OrderBy(m => m.Start).Select(m => m.End));
        }

        /// <summary>
        /// The watcher opens its own context with no options, which reads the same settings as the
        /// web host: here the environment variables point it, and the services, at a SQLite file.
        /// A membership made today is current at once and stays so after the watcher has run; one
        /// that waited for its start is current from then on, its last day included.
        /// </summary>
        [Fact]
        public void TheWatcherExpiresEndedMembershipsAndMakesCurrentOnesActive()
        {
            string file = Path.Combine(Path.GetTempPath(), "club-watcher-" + Guid.NewGuid() + ".db");
            Environment.SetEnvironmentVariable("DatabaseProvider", "Sqlite");
            Environment.SetEnvironmentVariable("ConnectionStrings__connection", "Data Source=" + file);
            const string admin = "429bb3f0-0f1b-423e-a802-7143cbf9765c";
            DateTime today = DateTime.Today;
            using (var club = new ClubServices("Data Source=" + file))
            {
                User member = club.NewUser("dnes");
                var memberships = club.Get<IMembershipManagement>();
                Assert.Equal("Ok", memberships.Create(new Membership { ClientID = member.Id, MembershipTypeID = 1, Price = 150, Start = today }).Result);
                Assert.Equal(Membership.MembershipState.Active, memberships.GetClientMemeberships(member.Id).Single().State);
                var context = club.Get<DatabaseContext>();
                context.Memberships.AddRange(
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-40), End = today.AddDays(-1), State = Membership.MembershipState.Active },
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-5), End = today.AddDays(5), State = Membership.MembershipState.Expired },
                    new Membership { ClientID = admin, MembershipTypeID = 1, Start = today.AddDays(-5), End = today, State = Membership.MembershipState.Waiting });
                context.SaveChanges();
            }

            typeof(MembershipWatcher).GetMethod("CheckMembership", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null });

            using (var context = new DatabaseContext())
            {
                Assert.Equal(new[] { Membership.MembershipState.Active, Membership.MembershipState.Expired, Membership.MembershipState.Active, Membership.MembershipState.Active },
                    context.Memberships.OrderBy(m => m.ID).Select(m => m.State).ToArray());
            }
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(file);
        }
    }
}
