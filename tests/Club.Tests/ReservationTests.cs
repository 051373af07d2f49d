using BusinessLayer.Interfaces;
using DataLayer.Models;
using System;
using System.Linq;
using Xunit;

namespace Club.Tests
{
    public class ReservationTests
    {
        /// <summary>
        /// The time is days from today at hour:minute, so Day(1, 10, 30) is tomorrow at 10:30.
        /// </summary>
        private static DateTime Day(int days, int hour, int minute = 0) => DateTime.Today.AddDays(days).AddHours(hour).AddMinutes(minute);

        /// <summary>
        /// The client and long-term flag are optional, so a reservation has no client and is
        /// one-off unless they are given.
        /// </summary>
        private static Reservation Court(int court, DateTime start, DateTime end, string clientID = null, bool longTerm = false)
            => new Reservation { Court = court, Start = start, End = end, ClientID = clientID, LongTerm = longTerm };

        [Fact]
        public void ReservingACourtRefusesATakenSlotOnlyOnTheSameCourt()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
            User client = club.NewUser("hrac");
            var reservations = club.Get<IReservationManagement>();

            Assert.Equal("Ok", reservations.Create(Court(2, Day(1, 10), Day(1, 11), client.Id)));
            // 10:30 to 11:30 overlaps 10:00 to 11:00 on the same court, and the message names the
            // court.
            Assert.Equal("Kurt 2 je v tuto dobu již rezervován", reservations.Create(Court(2, Day(1, 10, 30), Day(1, 11, 30), client.Id)));
            // Starting at 11:00, the exact end of the earlier slot, is not a clash.
            Assert.Equal("Ok", reservations.Create(Court(2, Day(1, 11), Day(1, 11, 30))));
            // The same time on another court is free.
            Assert.Equal("Ok", reservations.Create(Court(3, Day(1, 10), Day(1, 11))));

            // Only the reservation carrying the client's Id counts as his.
            Assert.Single(reservations.GetClientReservations(client.Id));
            Assert.Equal(3, reservations.GetAll().Count());
        }

        [Fact]
        public void ReservationsOutsideTheSeasonOrInThePastAreRefused()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-10), DateTime.Today.AddDays(5));
            var reservations = club.Get<IReservationManagement>();

            // Day 6 is after the season's last day, day 5.
            Assert.Equal("Rezervaci nelze vytvořit, protože v tuto dobu není otevřená sezóna", reservations.Create(Court(1, Day(6, 10), Day(6, 11))));
            Assert.Equal("Rezervaci nelze vytvořit v minulosti", reservations.Create(Court(1, DateTime.Now.AddHours(-2), DateTime.Now.AddHours(-1))));
            Assert.Empty(reservations.GetAll());
        }

        [Fact]
        public void EditingMovesAReservationButNotOntoATakenSlot()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
            var reservations = club.Get<IReservationManagement>();
            reservations.Create(Court(1, Day(2, 9), Day(2, 10)));
            Reservation mine = Court(1, Day(2, 12), Day(2, 13));
            reservations.Create(mine);

            Reservation edited = reservations.GetByID(mine.ID.ToString());
            edited.Start = Day(2, 12, 30);
            edited.End = Day(2, 13, 30);
            // The new time 12:30 to 13:30 overlaps the reservation's own old slot, and that does
            // not count as a clash.
            Assert.Equal("Ok", reservations.Edit(edited));
            edited.Start = Day(2, 9, 30);
            // 9:30 to 13:30 now overlaps the 9:00 to 10:00 reservation.
            Assert.NotEqual("Ok", reservations.Edit(edited));
        }

        [Fact]
        public void ALongTermReservationRepeatsWeeklyUntilTheSeasonEndsAndIsRemovedWhole()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(20));
            User client = club.NewUser("stalyhrac");
            var reservations = club.Get<IReservationManagement>();
            reservations.Create(Court(1, Day(3, 10), Day(3, 11)));

            // The series runs 17:00 to 18:30, every seven days until the season ends on day 20:
            // days 1, 8 and 15. The day 3 reservation at 10:00 does not clash with it.
            Reservation master = Court(1, Day(1, 17), Day(1, 18, 30), client.Id, true);
            Assert.Equal("Ok", reservations.Create(master));

            var series = reservations.GetClientReservations(client.Id).OrderBy(r => r.Start).ToList();
            Assert.Equal(new[] { Day(1, 17), Day(8, 17), Day(15, 17) }, series.Select(r => r.Start));
            Assert.All(series, r => Assert.True(r.LongTerm && r.Court == 1 && r.End == r.Start.AddMinutes(90)));
            // The first reservation holds 0 here, and each repeat holds the first one's ID.
            Assert.Equal(new[] { 0, master.ID, master.ID }, series.Select(r => r.LongTermReservationID));

            // Removing by a repeat's ID removes the whole series, first reservation included.
            reservations.RemoveLongTermReservation(series[2].ID.ToString());
            Assert.Empty(reservations.GetClientReservations(client.Id));
            Assert.Single(reservations.GetAll());
        }

        [Fact]
        public void ALongTermReservationIsRefusedWhenARepeatHitsATakenSlot()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(20));
            var reservations = club.Get<IReservationManagement>();
            reservations.Create(Court(1, Day(8, 10), Day(8, 11)));

            // The repeat on day 8 at 10:00 clashes, so the whole series is refused and nothing of
            // it is stored.
            Assert.NotEqual("Ok", reservations.Create(Court(1, Day(1, 10), Day(1, 11), null, true)));
            Assert.Single(reservations.GetAll());
        }

        [Fact]
        public void TheWeekOfAClientHoldsHisReservationsOfTheNextSixDays()
        {
            using var club = new ClubServices();
            club.OpenSeason(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(30));
            User client = club.NewUser("tyden");
            var reservations = club.Get<IReservationManagement>();
            reservations.Create(Court(1, Day(1, 10), Day(1, 11), client.Id));
            reservations.Create(Court(1, Day(9, 10), Day(9, 11), client.Id));
            reservations.Create(Court(2, Day(1, 10), Day(1, 11)));

            // Day 9 lies outside the six-day week, and the court 2 reservation has no client.
            Assert.Equal(new[] { Day(1, 10) }, reservations.GetClientReservationsByWeek(client.Id).Select(r => r.Start));
        }
    }
}
