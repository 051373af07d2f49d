/*
 * Holds one sequence of reservation records per court, three in all, matching the court numbers
 * 1-3 that CreateReservation accepts.
 */
using System.Collections.Generic;

namespace PresentationLayer.Models.ReservationModels
{
    public class CourtsAvaibility
    {
        public IEnumerable<ReservationRecord> CourtOne { get; set; }
        public IEnumerable<ReservationRecord> CourtTwo { get; set; }
        public IEnumerable<ReservationRecord> CourtThree { get; set; }
    }
}
