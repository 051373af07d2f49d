/*
 * Adds an ID and two dates to CreateReservation; the inherited validators still apply because they
 * cast to the base type.
 */
using System;

namespace PresentationLayer.Models.ReservationModels
{
    public class EditReservation : CreateReservation
    {
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public DateTime DefaultDate { get; set; }
    }
}
