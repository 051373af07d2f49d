/*
 * Form model for a reservation, in which the reservation validators check start and end and the
 * court number must lie in 1-3.
 */
using PresentationLayer.Validators.ReservationValidators;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.ReservationModels
{
    public class CreateReservation
    {
        [ValidatorForStart]
        public DateTime Start { get; set; }
        /// <summary>
        /// ValidatorForEnd reads Start as well, so this rule covers the pair of times.
        /// </summary>
        [ValidatorForEnd]
        public DateTime End { get; set; }

        [Range(1,3,ErrorMessage ="Číslo kurtu musí být v rozsahu 1-3")]
        public int Court { get; set; }
        /// <summary>
        /// Info, LongTerm and ClientID carry no validation attributes.
        /// </summary>
        public string Info { get; set; }
        public bool LongTerm { get; set; }
        public string ClientID { get; set; }
    }
}
