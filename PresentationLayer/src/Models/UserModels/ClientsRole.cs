/*
 * Pairs a user with a single role name.
 */
using DataLayer.Models;

namespace PresentationLayer.Models.UserModels
{
    public class ClientsRole
    {
        public User Client { get; set; }
        public string Role { get; set; }
    }
}
