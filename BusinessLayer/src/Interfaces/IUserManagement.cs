using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLayer.Interfaces
{
    public interface IUserManagement
    {
        IEnumerable<User> GetAll();
        User GetByID(string id);
        void Delete(string id);
        Task<IdentityResult> Edit(User user);
        /// <summary>
        /// The user's role name, or null when the user has none.
        /// </summary>
        Task<string> GetClientRole(string id);
        /// <summary>
        /// Gives the user this role in place of the one the user has.
        /// </summary>
        Task<IdentityResult> SetUserRole(User user, string role);
        string GeneratePassword();
    }
}
