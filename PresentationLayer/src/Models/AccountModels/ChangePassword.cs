using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.AccountModels
{
    /// <summary>
    /// Staff reset of a client's password: no old password is asked for.
    /// </summary>
    public class ChangePassword
    {
        public string ClientID { get; set; }
        [Required(ErrorMessage = "Nové heslo je povinné")]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }
    }
}
