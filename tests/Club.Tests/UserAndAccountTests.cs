using BusinessLayer.Interfaces;
using DataLayer;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Club.Tests
{
    public class UserAndAccountTests
    {
        [Fact]
        public void RegisteringMakesAMemberWhoSignsInOnlyWithHisPassword()
        {
            using var club = new ClubServices();
            User user = club.NewUser("novak", "Tajne123");
            var account = club.Get<IAccountManagement>();

            // Register gives a new user the role "Klient".
            Assert.Equal("Klient", club.Get<IUserManagement>().GetClientRole(user.Id).Result);
            Assert.True(account.Login("novak", "Tajne123").Result.Succeeded);
            Assert.False(account.Login("novak", "Tajne124").Result.Succeeded);
            // An unknown name fails like a wrong password rather than throwing.
            Assert.False(account.Login("nikdo", "Tajne123").Result.Succeeded);
        }

        [Fact]
        public void RegisteringRefusesAWeakPasswordAndATakenNameInCzech()
        {
            using var club = new ClubServices();
            club.NewUser("novak");
            var account = club.Get<IAccountManagement>();

            var weak = account.Register(new User { UserName = "svoboda", FirstName = "Jan", LastName = "Svoboda", PhoneNumber = "601234567", PasswordHash = "abc" }).Result;
            // The error messages come in Czech from LocalizedIdentityErrorDescriber. "abc" is
            // shorter than the required 6 characters.
            Assert.Contains("Heslo musí být delší než je 6 znaků", weak.Errors.Select(e => e.Description));
            var taken = account.Register(new User { UserName = "novak", FirstName = "Jan", LastName = "Novák", PhoneNumber = "601234567", PasswordHash = "Heslo123" }).Result;
            Assert.Contains("V systému již existuje uživatel s uživatelským jménem novak", taken.Errors.Select(e => e.Description));
        }

        [Fact]
        public void ChangingThePasswordNeedsTheOldOne()
        {
            using var club = new ClubServices();
            User user = club.NewUser("novak", "Stare123");
            var account = club.Get<IAccountManagement>();

            // The wrong old password leaves the password unchanged, so the next change still
            // succeeds.
            Assert.False(account.ChangePassword(user.Id, "Spatne123", "Nove1234").Result.Succeeded);
            Assert.True(account.ChangePassword(user.Id, "Stare123", "Nove1234").Result.Succeeded);
            Assert.True(account.Login("novak", "Nove1234").Result.Succeeded);
        }

        [Fact]
        public void StaffCreateAUserWithAGeneratedPasswordAndSetHisRole()
        {
            using var club = new ClubServices();
            var users = club.Get<IUserManagement>();
            // NewUser throws if Register fails, so this also shows the generated password meets
            // the password rules.
            string password = users.GeneratePassword();
            User user = club.NewUser("dvorak", password);

            Assert.True(users.SetUserRole(user, "Správce").Result.Succeeded);
            Assert.Equal("Správce", users.GetClientRole(user.Id).Result);
            user.FirstName = "Petr";
            // Editing the name keeps the password, as the login below shows.
            Assert.True(users.Edit(user).Result.Succeeded);
            Assert.Equal("Petr", users.GetByID(user.Id).FirstName);
            Assert.True(club.Get<IAccountManagement>().Login("dvorak", password).Result.Succeeded);
        }

        [Fact]
        public void DeletingAUserRemovesHisReservationsApplicationsMembershipsAndRole()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
            User user = club.NewUser("odchazi");
            User other = club.NewUser("zustava");
            DateTime day = DateTime.Today.AddDays(3);
            Event ev = EventTests.NewEvent(day.AddHours(9), day.AddHours(15), DateTime.Now.AddDays(1));
            club.Get<IEventManagement>().Create(ev, new List<bool> { false, false, false });
            foreach (var u in new[] { user, other })
            {
                // Both reservations are 16:00 to 17:00, so they take different courts. The event
                // ends at 15:00 and books none.
                club.Get<IReservationManagement>().Create(new Reservation { ClientID = u.Id, Court = u == user ? 1 : 2, Start = day.AddHours(16), End = day.AddHours(17) });
                club.Get<IApplicationManagement>().Create(new Application { ClientID = u.Id, EventID = ev.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" }).Wait();
                club.Get<IMembershipManagement>().Create(new Membership { ClientID = u.Id, MembershipTypeID = 1, Price = 150, Start = day }).Wait();
            }

            // In the order UserController.Delete takes.
            club.Get<IReservationManagement>().RemoveClientReservations(user.Id);
            club.Get<IApplicationManagement>().DeleteClientApplications(user.Id);
            club.Get<IMembershipManagement>().DeleteClientMemeberships(user.Id);
            club.Get<IUserManagement>().Delete(user.Id);

            var context = club.Get<DatabaseContext>();
            Assert.Null(club.Get<IUserManagement>().GetByID(user.Id));
            Assert.Equal(new[] { other.Id }, context.Reservations.Select(r => r.ClientID).ToArray());
            Assert.Equal(new[] { other.Id }, context.Applications.Select(a => a.ClientID).ToArray());
            Assert.Equal(new[] { other.Id }, context.Memberships.Select(m => m.ClientID).ToArray());
            // The link between the deleted user and his role is removed too.
            Assert.DoesNotContain(context.UserRoles.ToList(), r => r.UserId == user.Id);
        }

        /// <summary>
        /// The entities and DatabaseContext hold the model of the snapshot, and the migration
        /// creates it on SQL Server with its seed data.
        /// </summary>
        [Fact]
        public void TheInitialMigrationCreatesTheSnapshotsModelOnSqlServer()
        {
            // The SQL Server provider is needed only to build the model and script. Neither check
            // below opens a connection.
            using var context = new DatabaseContext(new DbContextOptionsBuilder<DatabaseContext>().UseSqlServer("Server=localhost;Database=Club").Options);

            // The model held by the entities and context must match the migrations' snapshot.
            Assert.False(context.Database.HasPendingModelChanges());
            // With no arguments, the script runs from an empty database through every migration.
            string script = context.GetService<IMigrator>().GenerateScript();
            Assert.Contains("CREATE TABLE [Clients]", script);
            Assert.Contains("CREATE TABLE [Reservations]", script);
            Assert.Contains("N'Předseda'", script);
            // This seeded row holds both Ids. The second is the client the watcher test gives its
            // memberships.
            Assert.Contains("N'1dd4ecc2-68a3-42b4-b4e9-298ef5f50929', N'429bb3f0-0f1b-423e-a802-7143cbf9765c'", script);
        }
    }
}
