using BusinessLayer.Interfaces;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Club.Tests
{
    public class EventTests
    {
        /// <summary>
        /// This builds an unsaved tournament with fixed name, organizer and venue. Only the dates
        /// vary.
        /// </summary>
        internal static Event NewEvent(DateTime start, DateTime end, DateTime? endOfApplications)
            => new Event { Name = "Jarní turnaj", Type = Event.EventType.Tournament, Start = start, End = end, EndOfApplications = endOfApplications, OrganizerName = "Petr Dvořák", OrganizerPhone = "602111222", Venue = "Kurty klubu" };

        [Fact]
        public void AnEventBooksItsCourtsAndRemovesClashingReservations()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
            var reservations = club.Get<IReservationManagement>();
            DateTime day = DateTime.Today.AddDays(2);
            // This court 2 reservation lies inside the event's first day. The next one, three days
            // later, lies outside the event.
            reservations.Create(new Reservation { Court = 2, Start = day.AddHours(10), End = day.AddHours(11) });
            reservations.Create(new Reservation { Court = 2, Start = day.AddDays(3).AddHours(10), End = day.AddDays(3).AddHours(11) });

            // The event runs from 9:00 on day 2 to 12:00 on day 3. The flags book courts 1 and 3.
            Event ev = NewEvent(day.AddHours(9), day.AddDays(1).AddHours(12), day.AddDays(-1));
            Assert.Equal("Ok", club.Get<IEventManagement>().Create(ev, new List<bool> { true, false, true }));

            var booked = reservations.GetAll().Where(r => r.EventID == ev.ID).OrderBy(r => r.Court).ThenBy(r => r.Start)
                .Select(r => (r.Court, r.Start, r.End));
            // Each day is booked on its own: 9:00 to 20:00 on the first day and 8:00 to 12:00 on
            // the second.
            Assert.Equal(new[]
            {
                (1, day.AddHours(9), day.AddHours(20)), (1, day.AddDays(1).AddHours(8), day.AddDays(1).AddHours(12)),
                (3, day.AddHours(9), day.AddHours(20)), (3, day.AddDays(1).AddHours(8), day.AddDays(1).AddHours(12))
            }, booked);
            // The court 2 reservation inside the event's time is gone although the event books
            // only courts 1 and 3. The one three days later stays.
            Assert.Equal(new[] { day.AddDays(3).AddHours(10) }, reservations.GetAll().Where(r => r.EventID == null).Select(r => r.Start));
        }

        [Fact]
        public void EditingAnEventRebooksItsCourtsAndDeletingItRemovesItsReservationsAndApplications()
        {
            using var club = new ClubServices();
            DateTime day = DateTime.Today.AddDays(2);
            var events = club.Get<IEventManagement>();
            Event ev = NewEvent(day.AddHours(9), day.AddHours(15), day.AddDays(-1));
            events.Create(ev, new List<bool> { true, true, false });
            club.Get<IApplicationManagement>().Create(new Application { EventID = ev.ID, FirstName = "Eva", LastName = "Malá", Phone = "603444555" }).Wait();

            ev.End = day.AddHours(16);
            // The edit moves the booking from courts 1 and 2 to court 3 alone, ending at 16:00.
            Assert.Equal("Ok", events.Edit(ev, new List<bool> { false, false, true }));
            Assert.Equal(new[] { 3 }, club.Get<IReservationManagement>().GetAll().Where(r => r.EventID == ev.ID && r.End == ev.End).Select(r => r.Court));
            // The old bookings are replaced, not kept beside the new one.
            Assert.Single(club.Get<IReservationManagement>().GetAll());

            // Deleting the event also removes its reservations and its application.
            events.Delete(ev.ID.ToString());
            Assert.Empty(events.GetAll());
            Assert.Empty(club.Get<IReservationManagement>().GetAll());
            Assert.Empty(club.Get<IApplicationManagement>().GetAll());
        }

        [Fact]
        public void AnEventWhoseDatesAreOutOfOrderIsRefused()
        {
            using var club = new ClubServices();
            DateTime day = DateTime.Today.AddDays(2);
            var events = club.Get<IEventManagement>();

            // Refused when the end is before the start, and when the application deadline falls
            // after the start.
            Assert.StartsWith("Zadané datumy jsou nevalidní", events.Create(NewEvent(day.AddHours(15), day.AddHours(9), null), new List<bool> { true, false, false }));
            Assert.StartsWith("Zadané datumy jsou nevalidní", events.Create(NewEvent(day.AddHours(9), day.AddHours(15), day.AddHours(10)), new List<bool> { true, false, false }));
            Assert.Empty(events.GetAll());
        }
    }
}
