using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Club.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// Creates an event three days from now, 9:00 to 15:00, with all three court flags false so
        /// it books no court. The application deadline is the caller's.
        /// </summary>
        private static Event OpenEvent(ClubServices club, DateTime endOfApplications)
        {
            DateTime day = DateTime.Today.AddDays(3);
            Event ev = EventTests.NewEvent(day.AddHours(9), day.AddHours(15), endOfApplications);
            club.Get<IEventManagement>().Create(ev, new List<bool> { false, false, false });
            return ev;
        }

        [Fact]
        public void AMemberAppliesEditsAndWithdrawsButCannotApplyTwice()
        {
            using var club = new ClubServices();
            User member = club.NewUser("hrac");
            // The deadline is a day ahead, so applications are still open.
            Event ev = OpenEvent(club, DateTime.Now.AddDays(1));
            var applications = club.Get<IApplicationManagement>();

            var application = new Application { ClientID = member.Id, EventID = ev.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" };
            Assert.Equal("Ok", applications.Create(application).Result);
            // A second application by the same member to the same event is refused with the
            // applicant's name in the message.
            Assert.Equal(ApplicationErrors.UserSigned("Jan", "Novák"),
                applications.Create(new Application { ClientID = member.Id, EventID = ev.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" }).Result);

            application.Phone = "+420 777 111 222";
            Assert.Equal("Ok", applications.EditAsync(application).Result);
            Assert.Equal("+420 777 111 222", applications.GetClientApplications(member.Id).Single().Phone);

            // Delete takes the ID as a string, and withdrawing leaves the event with no
            // applications.
            applications.Delete(application.ID.ToString());
            Assert.Empty(applications.GetEventApplication(ev.ID.ToString()));

            Event other = OpenEvent(club, DateTime.Now.AddDays(1));
            var second = new Application { ClientID = member.Id, EventID = other.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" };
            Assert.Equal("Ok", applications.Create(second).Result);
            // After the withdrawal the member may apply to the first event again.
            Assert.Equal("Ok", applications.Create(new Application { ClientID = member.Id, EventID = ev.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" }).Result);
            // Moving an application onto an event the member already applied to is refused by
            // EditAsync as it is by Create.
            second.EventID = ev.ID;
            Assert.NotEqual("Ok", applications.EditAsync(second).Result);
        }

        [Fact]
        public void AnApplicationAfterTheDeadlineOrWithInvalidDataIsRefused()
        {
            using var club = new ClubServices();
            // The deadline passed an hour ago.
            Event ev = OpenEvent(club, DateTime.Now.AddHours(-1));
            var applications = club.Get<IApplicationManagement>();

            // There is no ClientID, so this is an application without an account. The error
            // carries the event's deadline and organizer phone.
            Assert.Equal(ApplicationErrors.EndOfApplication(ev.EndOfApplications.Value, ev.OrganizerPhone),
                applications.Create(new Application { EventID = ev.ID, FirstName = "Eva", LastName = "Malá", Phone = "603444555" }).Result);
            // A first name in lower case is refused too. Only the start of the message is
            // compared.
            Assert.StartsWith("Přihlášku nelze vytvořit",
                applications.Create(new Application { EventID = ev.ID, FirstName = "eva", LastName = "Malá", Phone = "603444555" }).Result);
            // An unknown event is reported with its ID as text.
            Assert.Equal(ApplicationErrors.EventNotFound("999"),
                applications.Create(new Application { EventID = 999, FirstName = "Eva", LastName = "Malá", Phone = "603444555" }).Result);
            // None of the refused attempts is stored.
            Assert.Empty(applications.GetAll());
        }

        [Fact]
        public void TheWeekOfAClientHoldsHisApplicationsToEventsOfTheNextSixDays()
        {
            using var club = new ClubServices();
            User member = club.NewUser("tyden");
            Event soon = OpenEvent(club, DateTime.Now.AddDays(1));
            // This event is ten days away, outside the six-day week, but its deadline in five days
            // is still open, so the application is accepted.
            DateTime later = DateTime.Today.AddDays(10);
            Event far = EventTests.NewEvent(later.AddHours(9), later.AddHours(15), DateTime.Now.AddDays(5));
            far.Name = "Podzimní turnaj";
            club.Get<IEventManagement>().Create(far, new List<bool> { false, false, false });
            var applications = club.Get<IApplicationManagement>();
            foreach (var ev in new[] { soon, far })
                applications.Create(new Application { ClientID = member.Id, EventID = ev.ID, FirstName = "Jan", LastName = "Novák", Phone = "601234567" }).Wait();

            // Only the event three days away falls in the week.
            Assert.Equal(new[] { soon.ID }, applications.GetClientApplicationsByWeek(member.Id).Select(a => a.EventID));
        }
    }
}
