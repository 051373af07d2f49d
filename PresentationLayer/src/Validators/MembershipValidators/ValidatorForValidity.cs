/*
 * Checks a CreateMembershipType: a type not marked AllSeason needs a Validity of at least one day.
 */
using PresentationLayer.Models.MembershipModels;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.MembershipValidators
{
    public class ValidatorForValidity : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateMembershipType membershipType = (CreateMembershipType)validationContext.ObjectInstance;
            bool overOneSeason = membershipType.AllSeason;
            int validity = membershipType.Validity;

            // AllSeason skips the check entirely: AllSeason true with Validity 0 passes, while
            // false with 0 or a negative value fails.
            if (!overOneSeason && validity<=0)
            {
                return new ValidationResult("Platnost členství musí být alespoň jeden den");
            }
            return ValidationResult.Success;
        }
    }
}
