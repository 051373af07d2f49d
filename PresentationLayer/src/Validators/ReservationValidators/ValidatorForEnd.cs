/*
 * Checks that a reservation ends after it starts and on the same calendar day, reading both times
 * from CreateReservation.
 */
using PresentationLayer.Models.ReservationModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.ReservationValidators
{
    public class ValidatorForEnd : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateReservation reservation = (CreateReservation)validationContext.ObjectInstance;
            DateTime end = reservation.End;
            DateTime start = reservation.Start;
            // Equal times fail here, and because this check runs first, an end before the start
            // reports this message even when it also falls on another day.
            if (end <= start)
            {
                return new ValidationResult("Čas konce rezervace musí být větší než je čas začátku rezervace");
            }
            // Catches spans across midnight: 23:00 to 00:30 the next day passes the check above
            // but fails this one.
            if (end.Date != start.Date)
            {
                return new ValidationResult("Datum konce rezervace musí být stejný den jako je začátek rezervace");
            }
            return ValidationResult.Success;
        }
    }
}
