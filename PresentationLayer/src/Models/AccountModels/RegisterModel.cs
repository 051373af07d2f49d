/*
 * Validates self-registration input before AccountController.Register turns it into a User. Every
 * field is required, and all but Password carry a format rule.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.AccountModels
{
    public class RegisterModel
    {
        /// <summary>
        /// Both name fields need 2–30 characters: one capital from the listed set, then lowercase
        /// letters. For example, 'Novák' passes, while 'novák' and 'N' fail.
        /// </summary>
        [Required(ErrorMessage = "Jméno je povinné")]
        [StringLength(30,MinimumLength =2, ErrorMessage = "Jméno nemůže být delší než 30 znaků a musí mít alespň dva znaky")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíéúů]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Příjmení je povinné")]
        [StringLength(30, MinimumLength = 2, ErrorMessage = "Příjmení nemůže být delší než 30 znaků a musí mít alespň dva znaky")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíéúů]{1,}$", ErrorMessage = "Zadané příjmení nesplňuje požadovaný formát")]
        public string LastName { get; set; }

        [Required(ErrorMessage = "Email je povinný")]
        [EmailAddress(ErrorMessage = "Zadný email je neplatný")]
        [RegularExpression("^[a-z0-9._%+-]+[@]{1}[a-z0-9-]+(\\.[a-z0-9-]+)*\\.[a-z]{2,}$", ErrorMessage = "Zadaný email je neplatný")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Uživatelské jméno je povinné")]
        [RegularExpression("^[a-z]{2,20}$", ErrorMessage = "Zadané uživatelské jméno je neplatné")]
        public string UserName { get; set; }

        [Required(ErrorMessage = "Telefon je povinný")]
        [RegularExpression("(^(\\+420){0,1}(\\s){0,1}[1-9]{1}(\\d){2}(\\s){0,1}(\\d){3}(\\s){0,1}(\\d){3}$)",
         ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string Phone { get; set; }

        /// <summary>
        /// Has no length or format rule, only presence.
        /// </summary>
        [Required(ErrorMessage ="Heslo je povinné")]
        [DataType(DataType.Password)]
        public string Password { get; set; }
    }
}
