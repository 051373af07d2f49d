/*
 * Handles registration, sign-in, sign-out and password changes on top of ASP.NET Core Identity.
 * Creating accounts, signing in with a password, signing out and a user's own password change go
 * through IAccountManagement. User lookups, role checks, reset tokens and record updates go
 * straight to UserManager<User>. A user flagged with DefaultPassword is sent from Login to
 * ChangeDefaultPassword, whose post clears the flag and signs the user in. Each successful sign-in
 * (Register, Login, ChangeDefaultPassword) redirects to Home/Client for users in the Klient role
 * and to Home/Index otherwise.
 */
using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using PresentationLayer.Models;
using PresentationLayer.Models.AccountModels;
using System.Threading.Tasks;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// Only the two ChangePassword actions carry an Authorize attribute, which limits them to the
    /// Admin, Správce and Předseda roles.
    /// </summary>
    public class AccountController : Controller
    {
        /// <summary>
        /// Used for Register, Login, Logout and ChangePassword; the controller sees only the
        /// IdentityResult or SignInResult that comes back.
        /// </summary>
        private readonly IAccountManagement _accountManagment;
        /// <summary>
        /// Used directly to find users by name or id, check roles, create reset tokens and save the
        /// DefaultPassword flag.
        /// </summary>
        private readonly UserManager<User> _userManager;

        public AccountController(IAccountManagement accountManagment, UserManager<User> userManager)
        {
            _accountManagment = accountManagment;
            _userManager = userManager;
        }

        public IActionResult Index()
        {
            return View();
        }

        public IActionResult Register()
        {
            // A user who is already signed in is sent to Home/Index and never sees the
            // registration form.
            if (User.Identity.IsAuthenticated)
            {
                return RedirectToAction("Index", "Home");
            }
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Register(RegisterModel model)
        {
            // Invalid input redisplays the form with the entered values and the attribute messages
            // from RegisterModel.
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            // The password typed in the form goes into PasswordHash on the User handed to
            // Register, and model.Password is used again below to sign in. Self-registered
            // accounts start with DefaultPassword false, so Login will not send them to
            // ChangeDefaultPassword.
            User Client = new User
            {
                FirstName = model.FirstName,
                LastName = model.LastName,
                PhoneNumber = model.Phone,
                PasswordHash = model.Password,
                UserName = model.UserName,
                DefaultPassword = false,
                Email = model.Email
            };
            IdentityResult r = await _accountManagment.Register(Client);
            if (!r.Succeeded)
            {
                // Each IdentityError description is added under an empty key, so it is attached to
                // no property and the form shows it as a general error.
                foreach (IdentityError error in r.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }
                return View(model);
            }
            // Signs the new account in with the form password. If this fails, the account has
            // already been created, but the form is still shown again with a login-failed message.
            Microsoft.AspNetCore.Identity.SignInResult s = await _accountManagment.Login(Client.UserName, model.Password);
            if (!s.Succeeded)
            {
                ModelState.AddModelError(string.Empty, "Přihlášení se nezdařilo");
                return View(model);
            }
            // User still holds the identity this request arrived with (a sign-in made during the
            // request applies from the next request onward), so the role is read from the store.
            if (await _userManager.IsInRoleAsync(Client, "Klient"))
            {
                return RedirectToAction("Client", "Home");
            }
            return RedirectToAction("Index", "Home");
        }

        public IActionResult Login()
        {
            // Uses the same guard as the Register form, so an authenticated user skips the login
            // page.
            if (User.Identity.IsAuthenticated)
            {
                return RedirectToAction("Index", "Home");
            }
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Login(LoginModel model)
        {
            if (!ModelState.IsValid)
            {
                // On invalid input the view is returned without the model, so the entered user
                // name is not passed back to it.
                return View();
            }

            // The user is loaded by name before any sign-in attempt so that an unknown name can be
            // reported and the DefaultPassword flag can be read.
            User Client = await _userManager.FindByNameAsync(model.Username);
            if (Client == null)
            {
                Error error = new Error
                {
                    Message = "Klient s uživatelským jménem: " + model.Username + " nebyl v databázi nalezen",
                    ViewName = "Index",
                    ControllerName = "User"
                };
                // The Error object is passed as route values, so its Message, ViewName and
                // ControllerName travel to Home/Error in the redirect URL's query string.
                return RedirectToAction("Error", "Home", error);
            }

            if (Client.DefaultPassword)
            {
                // A flagged user is redirected with their id and is not signed in here; the
                // submitted password is not used on this path.
                return RedirectToAction("ChangeDefaultPassword", "Account", new { id = Client.Id });
            }

            Microsoft.AspNetCore.Identity.SignInResult s = await _accountManagment.Login(model.Username, model.Pasword);
            if (s.Succeeded)
            {
                // Client was already loaded above, so the role check reuses it and needs no second
                // lookup.
                if (await _userManager.IsInRoleAsync(Client, "Klient"))
                {
                    return RedirectToAction("Client", "Home");
                }
                return RedirectToAction("Index", "Home");
            }
            // Every result that is not a success, including lockout or not-allowed, gets the same
            // wrong-name-or-password message.
            ModelState.AddModelError(string.Empty, "Zadali jste špatné uživatelské jméno nebo heslo");
            return View(model);
        }

        public IActionResult Logout()
        {
            _accountManagment.Logout();
            return RedirectToAction("Index", "Home");
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        public async Task<IActionResult> ChangePassword(string id)
        {
            User Client = await _userManager.FindByIdAsync(id);
            if (Client == null)
            {
                Error error = new Error
                {
                    Message = ClientErrors.ClientNotFound(id),
                    ViewName = "Index",
                    ControllerName = "User",
                };
                return RedirectToAction("Error", "Home", error);
            }
            ChangePassword changePassword = new ChangePassword
            {
                ClientID = id
            };
            return View(changePassword);
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ChangePassword(ChangePassword model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            User Client = await _userManager.FindByIdAsync(model.ClientID);
            if (Client == null)
            {
                Error error = new Error
                {
                    Message = ClientErrors.ClientNotFound(model.ClientID),
                    ViewName = "Index",
                    ControllerName = "User",
                };
                return RedirectToAction("Error", "Home", error);
            }

            // The reset token is created and used at once, which lets an authorised role set
            // NewPassword without the current password. ResetPasswordAsync still runs Identity's
            // password validators.
            string changePasswordToken = await _userManager.GeneratePasswordResetTokenAsync(Client);
            IdentityResult result = await _userManager.ResetPasswordAsync(Client, changePasswordToken, model.NewPassword);
            if (!result.Succeeded)
            {
                foreach (IdentityError error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }
                return View(model);
            }

            // A reset done here also clears DefaultPassword, so the user's next Login goes to the
            // normal password check instead of being diverted.
            if (Client.DefaultPassword)
            {
                Client.DefaultPassword = false;
                await _userManager.UpdateAsync(Client);
            }

            // Returns to User/Detail for the same client and does not sign anyone in.
            return RedirectToAction("Detail", "User", new { id = model.ClientID });

        }

        public async Task<IActionResult> ChangeDefaultPassword(string id)
        {
            // Login redirects here with the user's id, and the form is shown only if that id
            // exists.
            User Client = await _userManager.FindByIdAsync(id);
            if (Client == null)
            {
                Error error = new Error
                {
                    Message = ClientErrors.ClientNotFound(id),
                    ViewName = "Index",
                    ControllerName = "User",
                };
                return RedirectToAction("Error", "Home", error);
            }
            ChangeDefaultPassword model = new ChangeDefaultPassword
            {
                ClientID = id
            };
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ChangeDefaultPassword(ChangeDefaultPassword model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }
            // ClientID and the old and new passwords go to the account service's ChangePassword.
            // Any Identity errors it returns are shown on the form.
            IdentityResult r = await _accountManagment.ChangePassword(model.ClientID, model.OldPassword, model.NewPassword);
            if (!r.Succeeded)
            {
                foreach (IdentityError error in r.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }
                return View(model);
            }
            // The user is loaded only after the change succeeds, so the flag can be cleared and
            // the UserName read for signing in.
            User Client = await _userManager.FindByIdAsync(model.ClientID);
            if (Client == null)
            {
                Error error = new Error
                {
                    Message = ClientErrors.ClientNotFound(model.ClientID),
                    ViewName = "Index",
                    ControllerName = "User",
                };
                return RedirectToAction("Error", "Home", error);
            }

            // If UpdateAsync fails here, the new password is already set but the flag stays true,
            // so the next Login diverts the user again.
            Client.DefaultPassword = false;
            IdentityResult result = await _userManager.UpdateAsync(Client);
            if (!result.Succeeded)
            {
                foreach (IdentityError error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }
                return View(model);
            }
            // Signs in with the new password so the user reaches the role-based home page without
            // a separate login.
            Microsoft.AspNetCore.Identity.SignInResult s = await _accountManagment.Login(Client.UserName, model.NewPassword);
            if (!s.Succeeded)
            {
                ModelState.AddModelError(string.Empty, "Přihlášení se nezdařilo");
                return View(model);
            }
            if (await _userManager.IsInRoleAsync(Client, "Klient"))
            {
                return RedirectToAction("Client", "Home");
            }
            return RedirectToAction("Index", "Home");

        }

    }
}
