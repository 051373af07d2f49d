using PresentationLayer.Models.ReservationModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.ReservationValidators
{
    /// <summary>
    /// Compares only the date part of the start, so any time today passes, including a time that
    /// has already gone by.
    /// </summary>
    public class ValidatorForStart : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateReservation reservation = (CreateReservation)validationContext.ObjectInstance;
            DateTime now = DateTime.Now;
            DateTime start = reservation.Start;
            if (start.Date<now.Date)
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
