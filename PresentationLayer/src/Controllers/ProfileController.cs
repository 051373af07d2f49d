/*
 * Serves the signed-in user's profile pages: viewing and editing personal details, changing the
 * password, and listing that user's reservations, event applications and memberships. Each action
 * first resolves the current user from the request's claims through UserManager, then either reads
 * data from the injected management services or writes changes back through Identity. The list
 * actions load raw records, attach related objects where needed, and split them into groups by
 * date or state for the view models.
 */
using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using PresentationLayer.Models.ProfileModels;
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using static DataLayer.Models.Membership;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// Because the whole controller requires authentication, every action can assume a signed-in
    /// principal when asking UserManager for the user or user id.
    /// </summary>
    [Authorize]
    public class ProfileController : Controller
    {
        private readonly UserManager<User> _userManager;
        private readonly IMembershipManagement _membershipManagement;
        private readonly IEventManagement _eventManagement;
        private readonly IReservationManagement _reservationManagement;
        private readonly IApplicationManagement _applicationManagement;

        /// <summary>
        /// All dependencies arrive through dependency injection and are kept for the controller's
        /// single request.
        /// </summary>
        public ProfileController(UserManager<User> userManager, IReservationManagement reservationManagement, IApplicationManagement applicationManagement, IEventManagement eventManagement, IMembershipManagement membershipManagement)
        {
            _userManager = userManager;
            _reservationManagement = reservationManagement;
            _applicationManagement = applicationManagement;
            _eventManagement = eventManagement;
            _membershipManagement = membershipManagement;
        }

        public async Task<IActionResult> Index()
        {
            var user = await _userManager.GetUserAsync(User);
            return View(user);
        }

        public IActionResult Reservations()
        {
            var userID = _userManager.GetUserId(User);
            var reservations = _reservationManagement.GetClientReservations(userID);

            // The three filters are independent, so a long-term reservation also appears in the
            // future or past list depending on its start time.
            var model = new MyReservations()
            {
                FutureReservations = reservations.Where(r => r.Start > DateTime.Now).OrderBy(r => r.Start),
                LastReservation = reservations.Where(r => r.Start <= DateTime.Now).OrderBy(r => r.Start),
                LongTermReservation = reservations.Where(r => r.LongTerm && r.LongTermReservationID == 0)
            };

            return View(model);
        }

        public IActionResult Applications()
        {
            var userID = _userManager.GetUserId(User);
            var applications = _applicationManagement.GetClientApplications(userID);

            // Each application's Event is loaded one call at a time, because the date filters
            // below read Event.Start and would fail without it.
            foreach (var application in applications)
            {
                application.Event = _eventManagement.GetByID(application.EventID.ToString());
            }

            var model = new MyAplications()
            {
                FutureApplications = applications.Where(a => a.Event.Start > DateTime.Now),
                PastApplications = applications.Where(a => a.Event.Start < DateTime.Now)
            };

            return View(model);
        }

        public IActionResult Memberships()
        {
            var userID = _userManager.GetUserId(User);
            var membermships = _membershipManagement.GetClientMemeberships(userID);

            foreach (var membership in membermships)
            {
                // The membership type is attached per record, one lookup each, so the view can
                // show it alongside the membership.
                membership.Type = _membershipManagement.GetTypeByID(membership.MembershipTypeID.ToString());
            }

            // CurrentMembership takes the first active membership, or null when there is none;
            // memberships in any state other than Active or Expired appear in neither property.
            var model = new MyMemberships()
            {
                CurrentMembership = membermships.Where(m => m.State == MembershipState.Active).FirstOrDefault(),
                PastMemberships = membermships.Where(m => m.State == MembershipState.Expired)
            };

            return View(model);
        }

        public async Task<IActionResult> Edit()
        {
            var user = await _userManager.GetUserAsync(User);

            var model = new EditProfile()
            {
                FirstName = user.FirstName,
                LastName = user.LastName,
                Phone = user.PhoneNumber,
                Email = user.Email,
            };

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(EditProfile model)
        {
            if (!ModelState.IsValid)
            {
                // An invalid form is redisplayed with the submitted values so the user can correct
                // them.
                return View(model);
            }

            var user = await _userManager.GetUserAsync(User);

            // The submitted values overwrite the loaded user's fields in memory, and nothing is
            // saved until UpdateAsync succeeds.
            user.FirstName = model.FirstName;
            user.LastName = model.LastName;
            user.PhoneNumber = model.Phone;
            user.Email = model.Email;
            var result = await _userManager.UpdateAsync(user);

            if (!result.Succeeded)
            {
                foreach (var error in result.Errors)
                {
                    // An empty key attaches each Identity error to the model as a whole, so it
                    // shows in the form's validation summary rather than beside one field.
                    ModelState.AddModelError(string.Empty, error.Description);
                }

                return View(model);
            }

            return RedirectToAction("Index", "Profile");
        }

        public IActionResult ChangePassword()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ChangePassword(ChangePassword model)
        {
            if (!ModelState.IsValid)
            {
                return View();
            }

            var user = await _userManager.GetUserAsync(User);
            // ChangePasswordAsync checks the old password and the new password's rules, and
            // reports any failure through result.Errors rather than throwing.
            var result = await _userManager.ChangePasswordAsync(user, model.OldPassword, model.NewPassword);

            if (result.Succeeded)
            {
                return RedirectToAction("Index", "Profile");
            }

            foreach (var error in result.Errors)
            {
                // On failure the Identity messages are shown as model-level errors and the form is
                // returned with the submitted model.
                ModelState.AddModelError(string.Empty, error.Description);
            }

            return View(model);
        }
    }
}
