using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using System;
using Microsoft.AspNetCore.Identity;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace BusinessLayer.Implementations
{
    /// <summary>
    /// Users and their single role. Deleting a user removes the user's row; the database removes
    /// the user's role, claims, logins, tokens and memberships with it, so the caller removes the
    /// user's reservations and applications first.
    /// </summary>
    public class UserManagement : IUserManagement
    {
        private readonly IRepository<User> _userRepository;
        private readonly UserManager<User> _userManager;

        public UserManagement(IRepository<User> userRepository, UserManager<User> userManager)
        {
            _userRepository = userRepository;
            _userManager = userManager;
        }

        public IEnumerable<User> GetAll()
        {
            return _userRepository.Get();
        }

        public User GetByID(string id)
        {
            return _userRepository.GetByID(id);
        }

        public void Delete(string id)
        {
            _userRepository.Delete(id);
            _userRepository.Save();
        }

        public Task<IdentityResult> Edit(User user)
        {
            return _userManager.UpdateAsync(user);
        }

        public async Task<string> GetClientRole(string id)
        {
            User user = await _userManager.FindByIdAsync(id);
            if (user == null)
                return null;
            return (await _userManager.GetRolesAsync(user)).FirstOrDefault();
        }

        public async Task<IdentityResult> SetUserRole(User user, string role)
        {
            IList<string> roles = await _userManager.GetRolesAsync(user);
            IdentityResult result = await _userManager.RemoveFromRolesAsync(user, roles);
            if (!result.Succeeded)
                return result;
            return await _userManager.AddToRoleAsync(user, role);
        }

        /// <summary>
        /// Eight characters with an uppercase letter, a lowercase letter and a digit, so the
        /// password passes the rules set in Startup.
        /// </summary>
        public string GeneratePassword()
        {
            const string upper = "ABCDEFGHJKLMNPQRSTUVWXYZ", lower = "abcdefghijkmnopqrstuvwxyz", digits = "23456789";
            string all = upper + lower + digits;
            char[] password = new char[8];
            password[0] = upper[RandomNumberGenerator.GetInt32(upper.Length)];
            password[1] = lower[RandomNumberGenerator.GetInt32(lower.Length)];
            password[2] = digits[RandomNumberGenerator.GetInt32(digits.Length)];
            for (int i = 3; i < password.Length; i++)
                password[i] = all[RandomNumberGenerator.GetInt32(all.Length)];
            RandomNumberGenerator.Shuffle(password.AsSpan());
            return new string(password);
        }
    }
}
