/*
 * Gives staff management of user accounts through the user, account, role, reservation,
 * application and membership services. Delete, Edit and SetRole look up the target user's role
 * with GetClientRole and send non-Admin callers back to a list when that role is Admin, and the
 * Roles page hides Admin users from non-Admins. Creating a user registers the account, assigns the
 * Klient role and can show a generated password. The account and role calls report failure through
 * Succeeded and Errors, and each error description becomes a form error.
 */
using BusinessLayer.Interfaces;
using System;
using Microsoft.AspNetCore.Mvc;
using DataLayer.Models;
using System.Collections.Generic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using System.Threading.Tasks;
using System.Linq;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// All actions need one of the three staff roles; SetRole narrows this to Admin and Předseda.
    /// </summary>
    [Authorize(Roles = "Admin,Správce,Předseda")]
    public class UserController : Controller
    {
        /// <summary>
        /// User Management instance
        /// </summary>
        private readonly IUserManagement _clientManagement;
        /// <summary>
        /// Role manager instance
        /// </summary>
        private readonly RoleManager<IdentityRole> _roleManager;

        /// <summary>
        /// Reservation Management instance
        /// </summary>
        private readonly IReservationManagement _reservationManagement;
        /// <summary>
        /// Application Management instance
        /// </summary>
        private readonly IApplicationManagement _applicationManagement;
        /// <summary>
        /// Membership Management instance
        /// </summary>
        private readonly IMembershipManagement _membershipManagement;
        /// <summary>
        /// Account Management instance
        /// </summary>
        private readonly IAccountManagement _accountManagement;

        /// <summary>
        /// ASP.NET Core resolves these services from the dependency container whenever it creates
        /// the controller.
        /// </summary>
        public UserController(IUserManagement clientManagement, RoleManager<IdentityRole> roleManager,
            IReservationManagement reservationManagement, IApplicationManagement applicationManagement,
            IMembershipManagement membershipManagement, IAccountManagement accountManagement)
        {
            _clientManagement = clientManagement;
            _roleManager = roleManager;
            _applicationManagement = applicationManagement;
            _reservationManagement = reservationManagement;
            _membershipManagement = membershipManagement;
            _accountManagement = accountManagement;
        }

        /// <summary>
        /// Action for displaying clients
        /// </summary>
        /// <returns>Client view</returns>
        public IActionResult Index()
        {
            IEnumerable<User> clients = _clientManagement.GetAll();
            return View(clients);

        }

        /// <summary>
        /// Action for viewing client's detail
        /// </summary>
        /// <param name="id">Client's id</param>
        /// <returns>Client view or detail view based on client's role</returns>
        public IActionResult Detail(string id)
        {
            User result = _clientManagement.GetByID(id);
            
            // A missing user goes to the Home Error action with a not-found message, paired with
            // this controller's Index.
            if (result == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ClientErrors.ClientNotFound(id),
                    ViewName = "Index",
                    ControllerName = "User"
                };

                return RedirectToAction("Error", "Home", error);
            }

            return View(result);            
        }
        /// <summary>
        /// Action for deleting a client
        /// </summary>
        /// <param name="id">Client's id</param>
        /// <returns>Client view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Delete(string id)
        {
            // The role is awaited before anything is removed, so a non-Admin is turned back before
            // any record of an Admin account is touched.
            var role = await _clientManagement.GetClientRole(id);

            if (role == "Admin" && !User.IsInRole("Admin"))
            {
                return RedirectToAction("Index", "User");
            }

            // The user's reservations, applications and memberships are removed before the user
            // record itself, and none of these results are checked.
            _reservationManagement.RemoveClientReservations(id);

            _applicationManagement.DeleteClientApplications(id);

            _membershipManagement.DeleteClientMemeberships(id);

            _clientManagement.Delete(id);

            return RedirectToAction("Index", "User");
        }

        /// <summary>
        /// Action for displaying edit user page
        /// </summary>
        /// <param name="id">User's id</param>
        /// <returns>Edit user page</returns>
        public async Task<IActionResult> Edit(string id)
        {
            User client = _clientManagement.GetByID(id);
                
            if (client == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ClientErrors.ClientNotFound(id),
                    ViewName = "Index",
                    ControllerName = "User"
                };

                return RedirectToAction("Error", "Home", error);
            }

            // The role check comes after the not-found check, so a missing ID shows the error page
            // whatever the caller's role.
            var role = await _clientManagement.GetClientRole(id);

            if (role == "Admin" && !User.IsInRole("Admin"))
            {
                return RedirectToAction("Index", "User");
            }

            // Only name, phone and email are offered for editing, with PhoneNumber mapped to
            // Phone.
            Models.UserModels.EditClient model = new Models.UserModels.EditClient()
            {
                FirstName = client.FirstName,
                LastName = client.LastName,
                Phone = client.PhoneNumber,
                Email = client.Email
            };

            return View(model);

        }

        /// <summary>
        /// Action for editing user
        /// </summary>
        /// <param name="model">User's data</param>
        /// <returns>Client view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(Models.UserModels.EditClient model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            // The user is reloaded by the posted ID, so any field not on the form stays as stored.
            User client = _clientManagement.GetByID(model.ID);

            if (client == null)
            {
                ModelState.AddModelError(string.Empty, BusinessLayer.ErrorClass.ClientErrors.ClientNotFound(model.ID));

                return View(model);
            }

            // The Admin check is repeated on POST because the posted ID can name any user,
            // regardless of what the GET allowed.
            var role = await _clientManagement.GetClientRole(model.ID);

            if (role == "Admin" && !User.IsInRole("Admin"))
            {
                return RedirectToAction("Index", "User");
            }

            // These four fields are copied from the form onto the loaded user before it is saved.
            client.FirstName = model.FirstName;
            client.LastName = model.LastName;
            client.PhoneNumber = model.Phone;
            client.Email = model.Email;
            var result = await _clientManagement.Edit(client);

            if (!result.Succeeded)
            {
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }

                return View(model);
            }

            return RedirectToAction("Index", "User");
            
        }


        /// <summary>
        ///  Action for displaying user's info
        /// </summary>
        /// <param name="id">User's id</param>
        /// <returns>User's info</returns>
        [HttpGet]
        public JsonResult GetClient(string id)
        {
            User client = _clientManagement.GetByID(id);

            // Only six fields are projected, and a missing user yields JSON null.
            return Json(client == null ? null : new { client.Id, client.UserName, client.FirstName, client.LastName, client.Email, client.PhoneNumber });
        }

        /// <summary>
        /// Action for getting all users
        /// </summary>
        /// <returns>All users</returns>
        [HttpGet]
        public JsonResult GetClients()
        {
            // Every user is projected to the same six fields as GetClient.
            return Json(_clientManagement.GetAll().Select(c => new { c.Id, c.UserName, c.FirstName, c.LastName, c.Email, c.PhoneNumber }));
        }

        /// <summary>
        /// Action for displaying create user page
        /// </summary>
        /// <returns>Create user page</returns>
        public IActionResult Create()
        {
            return View();
        }

        /// <summary>
        /// Action for creating new user
        /// </summary>
        /// <param name="model">User's data</param>
        /// <returns>Client view or generated password view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create(Models.UserModels.CreateClient model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            // password stays empty unless one is generated, and only a generated one is shown
            // afterwards.
            string password = "";
            // PasswordHash carries the typed password into Register, and DefaultPassword is false
            // for a typed one.
            User client = new User()
            {
                FirstName = model.FirstName,
                LastName = model.LastName,
                PhoneNumber = model.Phone,
                UserName = model.UserName,
                PasswordHash = model.Password,
                DefaultPassword = false,
                Email = model.Email
            };

            if (model.GeneratePassword)
            {
                // A generated password replaces the typed one and sets DefaultPassword to true.
                password = _clientManagement.GeneratePassword();
                client.PasswordHash = password;
                client.DefaultPassword = true;
            }

            // Register has to succeed before a role is assigned, because SetUserRole then receives
            // this same client object.
            var result = await _accountManagement.Register(client);

            if (!result.Succeeded)
            {
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }

                return View(model);
            }

            // Every user created here starts in the Klient role.
            result = await _clientManagement.SetUserRole(client, "Klient");

            if (!result.Succeeded)
            {
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }

                return View(model);
            }

            if (model.GeneratePassword)
            {
                // The generated password is passed as a route value to ClientPassword, which puts
                // it into ViewData for the view.
                return RedirectToAction("ClientPassword", "User", new { password });
            }

            return RedirectToAction("Index", "User");
        }

        /// <summary>
        /// Action for displaying generated password of a new user
        /// </summary>
        /// <param name="password">Generated password</param>
        /// <returns>Password view</returns>
        public IActionResult ClientPassword(string password)
        {
            ViewData["password"] = password;
            return View();
        }

        /// <summary>
        /// Action for displaying all users with their roles
        /// </summary>
        /// <returns>All users</returns>
        public async Task<IActionResult> Roles()
        {
            IEnumerable<User> users = _clientManagement.GetAll();
            List<Models.UserModels.UsersRole> roles = new List<Models.UserModels.UsersRole>();

            foreach (var item in users)
            {
                // Roles are fetched with one awaited call per user.
                string role = await _clientManagement.GetClientRole(item.Id);

                // Admin users are listed only when the viewer is an Admin, while all other users
                // are always listed.
                if (role == "Admin")
                {
                    if (User.IsInRole("Admin"))
                    {
                        roles.Add(new Models.UserModels.UsersRole()
                        {
                            Client = item,
                            Role = role
                        });
                    }
                }
                else
                {
                    roles.Add(new Models.UserModels.UsersRole()
                    {
                        Client = item,
                        Role = role
                    });
                }
            }
            
            return View(roles);
        }

        /// <summary>
        /// Action for setting user's roles
        /// </summary>
        /// <param name="id">User's id</param>
        /// <returns>Roles view</returns>
        [Authorize(Roles = "Admin,Předseda")]
        public IActionResult SetRole(string id)
        {
            User user = _clientManagement.GetByID(id);
          
            Models.UserModels.ClientRole model = new Models.UserModels.ClientRole();
            // GetByID's result is placed in the model as it is, with no not-found check.
            model.Client = user;

            // Non-Admins are offered every role except Admin, and an Admin caller gets the full
            // list.
            model.Roles = _roleManager.Roles.Where(r => r.Name != "Admin");

            if (User.IsInRole("Admin"))
            {
                model.Roles = _roleManager.Roles;
            }
            
            return View(model);
        }

        /// <summary>
        /// Action for setting user's role
        /// </summary>
        /// <param name="model">Role data</param>
        /// <returns>Roles view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Admin,Předseda")]
        public async Task<IActionResult> SetRole(Models.UserModels.ClientRole model)
        {
            // A non-Admin may neither grant Admin nor change the role of a user who already is
            // Admin; either case returns to the Roles page unchanged.
            if ((model.RoleName == "Admin" || await _clientManagement.GetClientRole(model.ClientID) == "Admin") && !User.IsInRole("Admin"))
            {
                return RedirectToAction("Roles", "User");
            }

            var user = _clientManagement.GetByID(model.ClientID);

            // SetUserRole receives whatever GetByID returned for the posted ClientID.
            var result = await _clientManagement.SetUserRole(user, model.RoleName);

            if (!result.Succeeded)
            {
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error.Description);
                }
                // On failure, the posted model is returned to the view together with the collected
                // errors.
                return View(model);
            }

            return RedirectToAction("Roles", "User");
        }
    }
}
