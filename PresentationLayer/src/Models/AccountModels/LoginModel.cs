/*
 * Holds the two required login fields, user name and password; a blank value fails with its Czech
 * required message.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.AccountModels
{
    public class LoginModel
    {
        [Required(ErrorMessage = "Uživatelské jméno je povinné")]
        public string Username { get; set; }
        [Required(ErrorMessage = "Heslo je povinné")]
        public string Pasword { get; set; }
    }
}
