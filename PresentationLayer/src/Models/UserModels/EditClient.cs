/*
 * Form model for editing a client's name, email and phone with the same patterns as CreateClient
 * but without a user name or password; ID identifies the client.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.UserModels
{
    public class EditClient
    {
        /// <summary>
        /// Accepts 2 to 30 characters starting with a capital from the listed set, so "Novák"
        /// passes and "novák" fails.
        /// </summary>
        [Required(ErrorMessage = "Jméno je povinné")]
        [StringLength(30, ErrorMessage = "Jméno nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string FirstName { get; set; }
        [StringLength(30, ErrorMessage = "Příjmení nemůže být delší než 30 znaků a musí mít alespň dva znaky", MinimumLength = 2)]
        [Required(ErrorMessage = "Příjmení je povinné")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané příjmení nesplňuje požadovaný formát")]
        public string LastName { get; set; }
        /// <summary>
        /// The pattern allows lowercase letters only, so an address containing capitals is rejected
        /// even when EmailAddress accepts it.
        /// </summary>
        [Required(ErrorMessage = "Email je povinný")]
        [EmailAddress(ErrorMessage = "Zadný email je neplatný")]
        [RegularExpression("^[a-z0-9._%+-]+[@]{1}[a-z0-9-]+(\\.[a-z0-9-]+)*\\.[a-z]{2,}$", ErrorMessage = "Zadaný email je neplatný")]
        public string Email { get; set; }
        /// <summary>
        /// Accepts an optional +420 prefix and nine digits in groups of three with optional spaces,
        /// the first digit 1-9, for example "601 123 456".
        /// </summary>
        [Required(ErrorMessage = "Telefon je povinný")]
        [Phone(ErrorMessage = "Zadané telefonní číslo je neplatné")]
        [RegularExpression(@"(^(\+420){0,1}(\s){0,1}[1-9]{1}(\d){2}(\s){0,1}(\d){3}(\s){0,1}(\d){3}$)", ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string Phone { get; set; }
        public string ID { get; set; }
    }
}
