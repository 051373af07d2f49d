/*
 * Checks the application deadline of a CreateEvent: tournaments must have one, other types may
 * omit it, and any deadline given must not fall after the event start.
 */
using DataLayer.Models;
using PresentationLayer.Models.EventModels;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.EventValidators
{
    public class ValidatorForEndApplication : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateEvent @event = (CreateEvent)validationContext.ObjectInstance;
            string type = @event.Type;
            if (!@event.EndOfApplications.HasValue)
            {
                // Compares the raw Type string with the enum name, so only the exact text
                // "Tournament" demands a deadline.
                if (type==Event.EventType.Tournament.ToString())
                {
                    return new ValidationResult("Pro událost typu turnaj musí být nastaven datum ukončení přihlašování na událost.");
                }
                return ValidationResult.Success;
            }
            System.DateTime start = @event.Start;
            System.DateTime endApp = @event.EndOfApplications.Value;

            // Equal times pass, so a deadline at exactly the start time is accepted and one a
            // minute later is rejected.
            if (endApp>start)
            {
                return new ValidationResult("Konec přihlašování musí být menší než je začátek události");
            }
            return ValidationResult.Success;
        }
    }
}
