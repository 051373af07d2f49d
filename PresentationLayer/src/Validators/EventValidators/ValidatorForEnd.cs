/*
 * Checks on CreateEvent that End is not before Start; equal times pass, so an event that starts
 * and ends at 10:00 is accepted.
 */
using PresentationLayer.Models.EventModels;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.EventValidators
{
    public class ValidatorForEnd : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The attribute ignores value and reads both dates from the model, so the cast
            // requires the model to be CreateEvent or a type derived from it.
            CreateEvent @event = (CreateEvent)validationContext.ObjectInstance;
            System.DateTime start = @event.Start;
            System.DateTime end = @event.End;

            if (end<start)
            {
                return new ValidationResult("Konec události musí být větší než je začátek události");
            }
            return ValidationResult.Success;
        }
    }
}
