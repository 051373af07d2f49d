using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System.Threading.Tasks;

namespace BusinessLayer.Interfaces
{
    /// <summary>
    /// Account operations report Identity's IdentityResult or SignInResult instead of message
    /// strings.
    /// </summary>
    public interface IAccountManagement
    {
        Task<IdentityResult> ChangePassword(string ID, string oldPassword, string newPassword);
        Task<SignInResult> Login(string username, string password);
        void Logout();
        Task<IdentityResult> Register(User user);
    }
}
