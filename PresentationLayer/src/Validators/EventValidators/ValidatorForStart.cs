/*
 * Requires CreateEvent.Start to lie strictly after the current local time, comparing the full date
 * and time, so an event starting now or earlier is rejected.
 */
using PresentationLayer.Models.EventModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.EventValidators
{
    public class ValidatorForStart : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateEvent @event = (CreateEvent)validationContext.ObjectInstance;
            DateTime start = @event.Start;
            if (start<=DateTime.Now)
            {
                return new ValidationResult("Začátek události musí být větší než je aktuální datum");
            }
            return ValidationResult.Success;
        }
    }
}
