/*
 * Checks a CreateSeason's dates by calendar day: the start must come before the end and after
 * today, so the earliest allowed start is tomorrow.
 */
using PresentationLayer.Models.Season;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.SeasonValidators
{
    public class ValidatorForStart : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateSeason season = (CreateSeason)validationContext.ObjectInstance;
            DateTime start = season.Start;
            DateTime end = season.End;

            // This check runs first, so a start that is both past and after the end gets this
            // message; equal start and end dates also fail.
            if (start.Date >= end.Date)
            {
                return new ValidationResult("Datum začátku sezóny musí být menší než je plánováný konec sezóny");
            }
            // Today fails because equality is rejected, and the time of day is ignored on both
            // sides.
            if (start.Date <= DateTime.Now.Date)
            {
                return new ValidationResult("Datum začátku sezóny musí být větší než je aktuální datum");
            }
            return ValidationResult.Success;
        }
    }
}
