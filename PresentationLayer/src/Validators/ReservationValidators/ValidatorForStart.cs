using PresentationLayer.Models.ReservationModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.ReservationValidators
{
    /// <summary>
    /// Rejects a start that lies before the current date, or earlier today at a time that
    /// has already gone by.
    /// </summary>
    public class ValidatorForStart : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateReservation reservation = (CreateReservation)validationContext.ObjectInstance;
            DateTime now = DateTime.Now;
            DateTime start = reservation.Start;
            if (start.Date==now.Date && start<now)
            {
                return new ValidationResult("Čas začátku rezervace musí být větší než je aktuální čas");
            }
            if (start.Date<now.Date)
            {
                return new ValidationResult("Datum začátku rezervace musí být rovno nebo větší dnešnímu datumu");
            }
            return ValidationResult.Success;
        }
    }
}
