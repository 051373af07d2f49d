/*
 * Requires CreateClient.Password unless GeneratePassword is set.
 */
using PresentationLayer.Models.UserModels;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Validators.UserValidators
{
    public class ValidatorForPassword : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            CreateClient client = (CreateClient)validationContext.ObjectInstance;
            // Only null counts as missing here; with GeneratePassword true, any Password passes,
            // and no length or character rule is applied.
            if (!client.GeneratePassword && client.Password == null)
            {
                return new ValidationResult("Heslo je povinné nebo si můžete nechat vygenerovat heslo");
            }
            return ValidationResult.Success;
        }
    }
}
