/*
 * Form model for creating a client account, with name, email and phone rules like the edit models,
 * plus a user name and a password that may instead be generated.
 */
using PresentationLayer.Validators.UserValidators;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.UserModels
{
    public class CreateClient
    {
        [Required(ErrorMessage = "Jméno je povinné")]
        [StringLength(30, ErrorMessage = "Jméno nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string FirstName { get; set; }
        [Required(ErrorMessage = "Příjmení je povinné")]
        [StringLength(30, ErrorMessage = "Příjmení nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané příjmení nesplňuje požadovaný formát")]
        public string LastName { get; set; }
        [Required(ErrorMessage = "Email je povinný")]
        [EmailAddress(ErrorMessage = "Zadný email je neplatný")]
        [RegularExpression("^[a-z0-9._%+-]+[@]{1}[a-z0-9-]+(\\.[a-z0-9-]+)*\\.[a-z]{2,}$",ErrorMessage ="Zadaný email je neplatný")]
        public string Email { get; set; }
        /// <summary>
        /// Accepts only 2 to 20 lowercase ASCII letters, so "jnovak" passes while "j" and "jan1"
        /// fail.
        /// </summary>
        [Required(ErrorMessage = "Uživatelské jméno je povinné")]
        [RegularExpression("^[a-z]{2,20}$",ErrorMessage ="Zadané uživatelské jméno je neplatné")]
        public string UserName { get; set; }
        [Required(ErrorMessage = "Telefon je povinný")]
        [Phone(ErrorMessage = "Zadané telefonní číslo je neplatné")]
        [RegularExpression(@"(^(\+420){0,1}(\s){0,1}[1-9]{1}(\d){2}(\s){0,1}(\d){3}(\s){0,1}(\d){3}$)", ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string Phone { get; set; }
        /// <summary>
        /// Has no Required attribute; ValidatorForPassword demands a value only when
        /// GeneratePassword is false and checks nothing about strength.
        /// </summary>
        [ValidatorForPassword]
        public string Password { get; set; }
        /// <summary>
        /// When this is true, Password may be left empty and still pass validation.
        /// </summary>
        public bool GeneratePassword { get; set; }
    }
}
