/*
 * Form model for editing profile data, in which every field is required and must also match a
 * format pattern, with messages in Czech.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.ProfileModels
{
    public class EditProfile
    {
        /// <summary>
        /// StringLength allows 2 to 30 characters, and the pattern also needs a leading capital
        /// from the listed set, so "Novák" passes and "novák" fails.
        /// </summary>
        [Required(ErrorMessage = "Jméno je povinné")]
        [StringLength(30, ErrorMessage = "Jméno nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [Display(Name = "Jméno")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string FirstName { get; set; }
        [StringLength(30, ErrorMessage = "Příjmení nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [Required(ErrorMessage = "Příjmení je povinné")]
        [Display(Name = "Příjmení")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané příjmení nesplňuje požadovaný formát")]
        public string LastName { get; set; }
        /// <summary>
        /// Accepts an optional +420 prefix, then nine digits in groups of three with optional
        /// single spaces, the first digit being 1-9; "+420 601 123 456" and "601123456" pass, while
        /// "060 123 456" fails.
        /// </summary>
        [Required(ErrorMessage = "Telefon je povinný")]
        [Phone]
        [Display(Name = "Telefon")]
        [RegularExpression(@"(^(\+420){0,1}(\s){0,1}[1-9]{1}(\d){2}(\s){0,1}(\d){3}(\s){0,1}(\d){3}$)", ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string Phone { get; set; }
        /// <summary>
        /// The pattern admits only lowercase letters, so an address typed with capitals fails here
        /// even when EmailAddress accepts it.
        /// </summary>
        [Required(ErrorMessage = "Email je povinný")]
        [EmailAddress(ErrorMessage = "Zadný email je neplatný")]
        [RegularExpression("^[a-z0-9._%+-]+[@]{1}[a-z0-9-]+(\\.[a-z0-9-]+)*\\.[a-z]{2,}$", ErrorMessage = "Zadaný email je neplatný")]
        public string Email { get; set; }
    }
}
