/*
 * Serves the staff pages for memberships and membership types, letting users list, show, create,
 * edit and delete each. Every action goes through the membership and user management services.
 * Memberships come back carrying only their foreign keys, so the list, detail and edit actions
 * look up the client and type by ID and attach them before rendering. Business calls report
 * success as the string "Ok", and any other answer is shown as a model error on the same form.
 * Successful writes redirect to a list page, while failed lookups send an Error model to the home
 * controller's Error action.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore.Query;
using PresentationLayer.Models;
using PresentationLayer.Models.MembershipModels;
using System;
using System.Threading.Tasks;
using static DataLayer.Models.Membership;
using BusinessLayer.ErrorClass;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// This applies to every action in the class, so only users in one of these three roles reach
    /// any of them, and the names are compared with the stored role names as written.
    /// </summary>
    [Authorize(Roles = "Správce,Předseda,Admin")]
    public class MembershipController : Controller
    {
        private readonly IMembershipManagement _membershipManagement;
        /// <summary>
        /// This holds the user service, used here to look up a client by ID and to list all clients
        /// for the create form.
        /// </summary>
        private readonly IUserManagement _clientManagement;

        public MembershipController(IMembershipManagement membershipManagement, IUserManagement clientManagement)
        {
            _membershipManagement = membershipManagement;
            _clientManagement = clientManagement;
        }

        public IActionResult Index()
        {
            var memberships = _membershipManagement.GetAll();

            // The navigation properties are filled one membership at a time, two lookups per item.
            // The type ID is turned into a string because the service looks types up by string ID.
            foreach (var membership in memberships)
            {
                membership.Client = _clientManagement.GetByID(membership.ClientID);
                membership.Type = _membershipManagement.GetTypeByID(membership.MembershipTypeID.ToString());
            }

            return View(memberships);
        }

        public IActionResult Create()
        {
            // The view needs the full client and type lists to offer them as choices.
            var model = new CreateMembership()
            {
                Clients = _clientManagement.GetAll(),
                Types = _membershipManagement.GetAllTypes()
            };

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create(CreateMembership model)
        {
            // A posted model carries only the chosen IDs and fields, so both lists must be
            // reloaded before the form can be shown again.
            if (!ModelState.IsValid)
            {
                model.Clients = _clientManagement.GetAll();
                model.Types = _membershipManagement.GetAllTypes();
                return View(model);
            }

            var client = _clientManagement.GetByID(model.ClientID);
            // The lists are refilled before the checks below so that each early return can
            // redisplay the form with its choices intact.
            model.Clients = _clientManagement.GetAll();
            model.Types = _membershipManagement.GetAllTypes();

            if (client == null)
            {
                ModelState.AddModelError(string.Empty, MembershipErrors.ClientNotFound(model.ClientID));
                return View(model);
            }

            // The int type ID from the form is converted to a string for the service, and an
            // unknown ID comes back as null.
            var type = _membershipManagement.GetTypeByID(model.TypeID.ToString());

            if (type == null)
            {
                ModelState.AddModelError(string.Empty, MembershipErrors.TypeNotFound(model.TypeID.ToString()));
                return View(model);
            }

            // The price is taken from the chosen type, not from the form, so it is the type's
            // price at the moment of saving.
            var membership = new Membership()
            {
                MembershipTypeID = model.TypeID,
                Price = type.Price,
                ClientID = model.ClientID,
                Start = model.Start
            };
            var result = await _membershipManagement.Create(membership);

            // Any reply other than exactly "Ok" is treated as an error message and shown above the
            // form.
            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Index", "Membership");
        }

        public IActionResult Detail(int id)
        {
            // An unknown ID gives null here, which leads to the Error redirect below, whose
            // ViewName and ControllerName point back to the membership list.
            var membership = _membershipManagement.GetByID(id.ToString());

            if (membership == null)
            {
                Error error = new Error()
                {
                    Message = MembershipErrors.MembershipNotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Membership"
                };

                // The Error object is passed as route values, so its fields travel in the query
                // string of the redirect.
                return RedirectToAction("Error", "Home", error);
            }
            membership.Client = _clientManagement.GetByID(membership.ClientID);
            membership.Type = _membershipManagement.GetTypeByID(membership.MembershipTypeID.ToString());
            return View(membership);
        }

        public IActionResult Edit(int id)
        {
            var membership = _membershipManagement.GetByID(id.ToString());

            if (membership == null)
            {
                Error error = new Error()
                {
                    Message = MembershipErrors.MembershipNotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Membership"
                };

                return RedirectToAction("Error", "Home", error);
            }

            // The client is loaded as an object for display, while the type list offers the
            // choices for a new type.
            var model = new EditMembership()
            {
                MembershipID = membership.ID,
                TypeID = membership.MembershipTypeID,
                Client = _clientManagement.GetByID(membership.ClientID),
                Start = membership.Start,
                Types = _membershipManagement.GetAllTypes()
            };

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(EditMembership model)
        {
            if (!ModelState.IsValid)
            {
                model.Client = _clientManagement.GetByID(model.ClientID);
                model.Types = _membershipManagement.GetAllTypes();
                return View(model);
            }

            // The client is checked again on post because the posted ID may name a client that no
            // longer exists.
            var client = _clientManagement.GetByID(model.ClientID);
            model.Client = client;
            model.Types = _membershipManagement.GetAllTypes();

            if (client == null)
            {
                ModelState.AddModelError(string.Empty, MembershipErrors.ClientNotFound(model.ClientID));
                return View(model);
            }

            var type = _membershipManagement.GetTypeByID(model.TypeID.ToString());

            if (type == null)
            {
                ModelState.AddModelError(string.Empty, MembershipErrors.TypeNotFound(model.TypeID.ToString()));
                return View(model);
            }

            // The stored membership is reloaded and only start, type and price are overwritten, so
            // fields the form does not carry, such as the client, keep their saved values. The
            // price is again copied from the chosen type.
            var membership = _membershipManagement.GetByID(model.MembershipID.ToString());
            membership.Start = model.Start;
            membership.MembershipTypeID = model.TypeID;
            membership.Price = type.Price;
            var result = await _membershipManagement.Edit(membership);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Index", "Membership");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Delete(int id)
        {
            // The service's reply is not inspected, and the user is sent back to the list either
            // way.
            _membershipManagement.Delete(id.ToString());
            return RedirectToAction("Index", "Membership");
        }

        public IActionResult Types()
        {
            var types = _membershipManagement.GetAllTypes();
            return View(types);
        }

        public IActionResult CreateType()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CreateType(CreateMembershipType model)
        {
            if (!ModelState.IsValid)
            {
                return View();
            }

            // The form and entity names differ: Type becomes Name and AllSeason becomes
            // AllSeasonValidity.
            var type = new MembershipType()
            {
                Name = model.Type,
                Price = model.Price,
                AllSeasonValidity = model.AllSeason,
            };

            // A validity period is set only for types that are not valid all season, and for
            // all-season types it keeps its default.
            if (!type.AllSeasonValidity)
            {
                type.Validity = model.Validity;
            }

            var result = _membershipManagement.CreateType(type);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Types", "Membership");
        }

        public IActionResult EditType(int id)
        {
            var type = _membershipManagement.GetTypeByID(id.ToString());

            if (type == null)
            {
                Error error = new Error()
                {
                    Message = MembershipErrors.TypeNotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Membership"
                };

                return RedirectToAction("Error", "Home", error);
            }

            var model = new EditMembershipType()
            {
                Type = type.Name,
                Price = type.Price,
                ID = type.ID,
                Validity = type.Validity,
                AllSeason = type.AllSeasonValidity,
            };

            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult EditType(EditMembershipType model)
        {
            if (!ModelState.IsValid)
            {
                return View();
            }

            // The type is loaded fresh and changed in place, so its ID and any fields the form
            // lacks are kept.
            var type = _membershipManagement.GetTypeByID(model.ID.ToString());

            if (type == null)
            {
                ModelState.AddModelError(string.Empty, MembershipErrors.TypeNotFound(model.ID.ToString()));
                return View(model);
            }

            type.Name = model.Type;
            type.Price = model.Price;
            type.AllSeasonValidity = model.AllSeason;

            // When a type switches to all-season, its previous validity stays as stored, because
            // it is only overwritten for types that are not all-season.
            if (!type.AllSeasonValidity)
            {
                type.Validity = model.Validity;
            }

            var result = _membershipManagement.EditType(type);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Types", "Membership");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteType(int id)
        {
            // This deletes by ID and returns to the type list whatever the service answers.
            _membershipManagement.DeleteType(id.ToString());
            return RedirectToAction("Types", "Membership");
        }
    }
}
