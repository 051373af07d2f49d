/*
 * Form model for changing a password, in which the old password, the new password and its
 * confirmation are all required, and the confirmation must match the new password.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.ProfileModels
{
    public class ChangePassword
    {
        [Required(ErrorMessage = "Staré heslo je povinné")]
        [DataType(DataType.Password)]
        public string OldPassword { get; set; }
        [Required(ErrorMessage = "Nové heslo je povinné")]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }
        /// <summary>
        /// Compare checks this value against NewPassword on the same model, and any difference,
        /// even in letter case, gives the mismatch message.
        /// </summary>
        [Required(ErrorMessage = "Potvrzení hesla je povinné")]
        [DataType(DataType.Password)]
        [Compare("NewPassword", ErrorMessage = "Hesla se neshodují")]
        public string ConfirmedNewPassword { get; set; }
    }
}
