/*
 * Cross-field check on CreateEvent: a tournament must have at least one of its three court flags
 * set, while other event types may have none.
 */
using DataLayer.Models;
using PresentationLayer.Models.EventModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.EventValidators
{
    public class ValidatorForCourts : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateEvent @event = (CreateEvent)validationContext.ObjectInstance;
            // Enum.Parse needs Type to be an exact member name of Event.EventType; a null or
            // unknown value throws an exception instead of producing a validation error.
            Event.EventType type = (Event.EventType)Enum.Parse(typeof(Event.EventType), @event.Type);
            if (type==Event.EventType.Tournament && !@event.CourtOne && !@event.CourtTwo && !@event.CourtThree)
            {
                return new ValidationResult("Pro událost typu turnaj musí být alespoň jeden kurt rezervovaný");
            }
            return ValidationResult.Success;
        }
    }
}
