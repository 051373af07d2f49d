/*
 * Checks that CreateMembership.Start falls on today or a later day.
 */
using PresentationLayer.Models.MembershipModels;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.MembershipValidators
{
    public class ValidatorForStart : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateMembership membership = (CreateMembership)validationContext.ObjectInstance;
            DateTime now = DateTime.Now;
            // Only the date parts are compared, so a start earlier today still passes while any
            // hour of yesterday fails.
            if (membership.Start.Date < now.Date)
            {
                return new ValidationResult("Začátek platnosti členství musí být větší nebo roven aktuálnímu datu");
            }
            
            return ValidationResult.Success;
        }
    }
}
