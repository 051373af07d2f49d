/*
 * Validates edits to an application's name and phone with the same kinds of rules as registration:
 * capitalised names of 2–30 characters and a nine-digit phone with an optional +420 prefix.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.ApplicationsModels
{
    public class EditApplication
    {
        [Required(ErrorMessage = "Jméno je povinné")]
        [StringLength(30, MinimumLength = 2, ErrorMessage = "Jméno nemůže být delší než 30 znaků a musí mít alespň dva znaky")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Příjmení je povinné")]
        [StringLength(30, MinimumLength = 2, ErrorMessage = "Příjmení nemůže být delší než 30 znaků a musí mít alespň dva znaky")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané příjmení nesplňuje požadovaný formát")]
        public string LastName { get; set; }

        [Required(ErrorMessage = "Telefon je povinný")]
        [RegularExpression("(^(\\+420){0,1}(\\s){0,1}[1-9]{1}(\\d){2}(\\s){0,1}(\\d){3}(\\s){0,1}(\\d){3}$)",
         ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string Phone { get; set; }
        /// <summary>
        /// Has no attributes; if the form leaves it out, binding sets it to 0.
        /// </summary>
        public int ID { get; set; }
    }
}
