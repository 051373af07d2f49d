/*
 * Wraps ASP.NET Core Identity for account tasks: UserManager looks users up, creates them and
 * changes passwords, while SignInManager handles password sign-in and sign-out. Each method hands
 * back the Identity result unchanged, so callers can inspect Succeeded or the errors.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System.Threading.Tasks;

namespace BusinessLayer.Implementations
{
    public class AccountManagement : IAccountManagement
    {
        private readonly UserManager<User> _userManager;
        private readonly SignInManager<User> _signInManager;
        public AccountManagement(UserManager<User> userManager, SignInManager<User> signInManager)
        {
            _userManager = userManager;
            _signInManager = signInManager;
        }
        public async Task<IdentityResult> ChangePassword(string ID, string oldPassword, string newPassword)
        {
            User user = await _userManager.FindByIdAsync(ID);

            return await _userManager.ChangePasswordAsync(user, oldPassword, newPassword);

        }
        public async Task<SignInResult> Login(string username, string password)
        {
            // An unknown username yields SignInResult.Failed, the same result as a wrong password.
            // The sign-in is not persistent, and failed attempts do not count toward lockout.
            User user = await _userManager.FindByNameAsync(username);
            if (user != null)
            {
                SignInResult SignInResult = await _signInManager.PasswordSignInAsync(user, password, false, false);
                return SignInResult;
            }
            else
            {
                return SignInResult.Failed;
            }
        }
        public void Logout()
        {
            _signInManager.SignOutAsync().GetAwaiter().GetResult();
        }

        public async Task<IdentityResult> Register(User user)
        {
            // CreateAsync hashes the value held in PasswordHash as the password. The "Klient" role
            // is added only after creation succeeds, and the role call's own result is not
            // returned.
            IdentityResult registerResult = await _userManager.CreateAsync(user, user.PasswordHash);
            if (registerResult.Succeeded)
            {
                await _userManager.AddToRoleAsync(user, "Klient");
            }
            return registerResult;
        }
    }
}
