/*
 * Bundles three reservation sequences, named future, last and long-term, for one view.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.ProfileModels
{
    public class MyReservations
    {
        public IEnumerable<Reservation> FutureReservations { get; set; }
        public IEnumerable<Reservation> LastReservation { get; set; }
        public IEnumerable<Reservation> LongTermReservation { get; set; }

    }
}
