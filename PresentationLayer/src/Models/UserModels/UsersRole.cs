using DataLayer.Models;

namespace PresentationLayer.Models.UserModels
{
    /// <summary>
    /// The name under which the compiled Roles view reads a client and its role.
    /// </summary>
    public class UsersRole : ClientsRole
    {
        public User User { get => Client; set => Client = value; }
    }
}
