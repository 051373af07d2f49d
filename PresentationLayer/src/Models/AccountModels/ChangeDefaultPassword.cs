namespace PresentationLayer.Models.AccountModels
{
    /// <summary>
    /// The profile's password change for a client who still has a default password.
    /// </summary>
    public class ChangeDefaultPassword : ProfileModels.ChangePassword
    {
        public string ClientID { get; set; }
    }
}
