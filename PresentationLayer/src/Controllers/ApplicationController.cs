/*
 * Turns event sign-up form posts into Application records and lets them be edited or withdrawn,
 * handing every create, edit and delete to IApplicationManagement. Each create action builds a
 * fresh Application, taking name and phone either from the form or from a user account loaded
 * through UserManager, and treats any result other than the string "Ok" as an error message.
 * Create failures redirect to Home's Error action with an Error model naming where to go back to,
 * while edit failures are shown on the same form. After an edit or withdrawal, Klient users go to
 * their profile's application list and other roles go to the event's admin detail page.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using PresentationLayer.Models;
using PresentationLayer.Models.ApplicationsModels;
using PresentationLayer.Models.EventModels;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// Every action needs a signed-in user unless it says otherwise; CreateByHost opts out with
    /// AllowAnonymous, and Create and Delete narrow access further by role.
    /// </summary>
    [Authorize]
    public class ApplicationController : Controller
    {
        /// <summary>
        /// Business layer that stores applications and reports each create or edit as a string,
        /// "Ok" on success and a message otherwise.
        /// </summary>
        private readonly IApplicationManagement _applicationManagement;

        /// <summary>
        /// Used to read the signed-in user's id and to load accounts whose name and phone are
        /// copied into applications.
        /// </summary>
        private readonly UserManager<User> _userManager;

        public ApplicationController(IApplicationManagement applicationManagement, UserManager<User> userManager)
        {
            _applicationManagement = applicationManagement;
            _userManager = userManager;
        }

        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Handles a signed-in user's sign-up from the event detail page. When AnotherUser is set,
        /// the form's name and phone are stored with no ClientID, so the entry is tied to no
        /// account. Otherwise the details come from the current user's own account and its id
        /// becomes ClientID. A non-"Ok" result redirects to Home's Error with Events/Index as the
        /// place to return to.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> CreateByClient(EventDetail model)
        {
            string result;
            if (model.Application.AnotherUser)
            {
                //přidávání cizího uživatele klientem
                Application application = new Application
                {
                    FirstName = model.Application.FirstName,
                    LastName = model.Application.LastName,
                    Phone = model.Application.Phone,
                    EventID = model.Application.EventID
                };
                result = await _applicationManagement.Create(application);
                if (result != "Ok")
                {
                    Models.Error err = new Models.Error
                    {
                        Message = result,
                        ViewName = "Index",
                        ControllerName = "Events"
                    };
                    // The Error object is passed as route values, so its Message, ViewName and
                    // ControllerName reach the Error action as query-string values.
                    return RedirectToAction(nameof(HomeController.Error), "Home", err);
                }
            }
            else
            {
                //přidávání client klientem (sám)
                string ClientID = User.FindFirstValue(ClaimTypes.NameIdentifier);
                // The id comes from the NameIdentifier claim, and the account's stored first name,
                // last name and phone number are used instead of anything typed into the form.
                User client = await _userManager.FindByIdAsync(ClientID);
                Application application = new Application
                {
                    FirstName = client.FirstName,
                    LastName = client.LastName,
                    Phone = client.PhoneNumber,
                    EventID = model.Application.EventID,
                    ClientID = ClientID
                };
                result = await _applicationManagement.Create(application);
            }
            //kontrola výsledku
            if (result != "Ok")
            {
                Models.Error err = new Models.Error
                {
                    Message = result,
                    ViewName = "Index",
                    ControllerName = "Events"
                };
                return RedirectToAction(nameof(HomeController.Error), "Home", err);
            }
            return RedirectToAction("Index", "Events");
        }

        /// <summary>
        /// Does the same as the AnotherUser path of CreateByClient, but anonymous visitors can
        /// reach it because AllowAnonymous overrides the class-level Authorize; the entry never
        /// gets a ClientID.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> CreateByHost(EventDetail model)
        {
            Application application = new Application
            {
                FirstName = model.Application.FirstName,
                LastName = model.Application.LastName,
                Phone = model.Application.Phone,
                EventID = model.Application.EventID
            };
            string result = await _applicationManagement.Create(application);
            if (result != "Ok")
            {
                Models.Error err = new Models.Error
                {
                    Message = result,
                    ViewName = "Index",
                    ControllerName = "Events"
                };
                return RedirectToAction(nameof(HomeController.Error), "Home", err);
            }
            return RedirectToAction("Index", "Events");
        }

        /// <summary>
        /// Lets Admin, Správce and Předseda users add an application from the event's admin page.
        /// If the form carries a ClientID, that user's account supplies the name and phone,
        /// client.Id becomes ClientID, and any typed details are ignored. Without a ClientID, the
        /// typed details are stored as an entry with no account.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Admin,Správce,Předseda")]
        public async Task<IActionResult> Create(EventApplication model)
        {
            string result;
            if (model.Application.ClientID != null)
            {
                User client = await _userManager.FindByIdAsync(model.Application.ClientID);
                Application application = new Application
                {
                    FirstName = client.FirstName,
                    LastName = client.LastName,
                    Phone = client.PhoneNumber,
                    EventID = model.Application.EventID,
                    ClientID = client.Id
                };

                result = await _applicationManagement.Create(application);
            }
            else
            {
                Application application = new Application
                {
                    FirstName = model.Application.FirstName,
                    LastName = model.Application.LastName,
                    Phone = model.Application.Phone,
                    EventID = model.Application.EventID
                };
                result = await _applicationManagement.Create(application);
            }
            if (result != "Ok")
            {
                // Unlike the other create actions, the Error model also carries the event ID, with
                // DetailAdmin as the view to return to.
                Models.Error err = new Models.Error
                {
                    Message = result,
                    ViewName = nameof(EventsController.DetailAdmin),
                    ControllerName = "Events",
                    ID = model.Application.EventID.ToString()
                };
                return RedirectToAction(nameof(HomeController.Error), "Home", err);
            }
            return RedirectToAction(nameof(EventsController.DetailAdmin), "Events", new { id = model.Application.EventID });
        }

        /// <summary>
        /// Shows the edit form for one application. If the application is missing, a Klient goes to
        /// their profile list and anyone else goes to Events/Index. A Klient may only open an
        /// application whose ClientID equals their own user id; any other signed-in role can open
        /// any application.
        /// </summary>
        public IActionResult Edit(string id)
        {
            Application application = _applicationManagement.GetByID(id);
            if (application == null)
            {
                if (User.IsInRole("Klient"))
                {
                    return RedirectToAction(nameof(ProfileController.Applications), "Profile");
                }
                return RedirectToAction("Index", "Events");
            }

            // EditApplication carries only the id and the three personal fields, so the event and
            // ClientID are never part of the form.
            EditApplication model = new EditApplication
            {
                ID = application.ID,
                FirstName = application.FirstName,
                LastName = application.LastName,
                Phone = application.Phone
            };

            //kontrola jestli klient edituje
            string ClientID = _userManager.GetUserId(User);
            if (User.IsInRole("Klient"))
            {
                //osobní údaje může editovat jen sám uživatel nebo admin/správce/předseda
                if (application.ClientID == ClientID)
                {
                    return View(model);
                }
                return RedirectToAction(nameof(ProfileController.Applications), "Profile");
            }

            return View(model);
        }

        /// <summary>
        /// Saves edited personal details. The application is reloaded by ID rather than built from
        /// the post, so EventID and ClientID keep their stored values. A Klient's changes are
        /// copied only when the application's ClientID matches their own id; otherwise the stored
        /// values go to EditAsync as they were. Other roles may change any application.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(EditApplication model)
        {
            // Invalid input redisplays the form with the posted values and validation messages
            // before any lookup happens.
            if (!ModelState.IsValid)
                return View(model);

            Application application = _applicationManagement.GetByID(model.ID.ToString());
            if (application == null)
            {
                if (User.IsInRole("Klient"))
                {
                    return RedirectToAction(nameof(ProfileController.Applications), "Profile");
                }
                return RedirectToAction("Index", "Events");
            }
            //kontrola jestli klient edituje
            string ClientID = _userManager.GetUserId(User);
            if (User.IsInRole("Klient"))
            {
                //osobní údaje může editovat jen sám uživatel
                if (application.ClientID == ClientID)
                {
                    application.FirstName = model.FirstName;
                    application.LastName = model.LastName;
                    application.Phone = model.Phone;
                }
            }
            else
            {
                //admin/správce/předseda může editovat osobní údaje vždy
                application.FirstName = model.FirstName;
                application.LastName = model.LastName;
                application.Phone = model.Phone;
            }

            string result = await _applicationManagement.EditAsync(application);

            if (result != "Ok")
            {
                // Unlike the create actions, which redirect to Error, an edit failure stays on the
                // form and shows the business layer's message as a model-wide error.
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            // The event id for the admin page is read from the reloaded record, not from the post.
            if (User.IsInRole("Klient"))
            {
                return RedirectToAction(nameof(ProfileController.Applications), "Profile");
            }
            return RedirectToAction(nameof(EventsController.DetailAdmin), "Events", new { id = application.EventID });
        }

        /// <summary>
        /// Removes one application by its id for Predseda, Admin and Správce users. The posted
        /// EventID is used only to choose which admin page to return to.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Předseda,Admin,Správce")]
        public IActionResult Delete(int id, int EventID)
        {
            _applicationManagement.Delete(id.ToString());
            return RedirectToAction(nameof(EventsController.DetailAdmin), "Events", new { id = EventID });
        }

        /// <summary>
        /// Withdraws the current user's own sign-up for an event. The application is looked up by
        /// the pair of current user id and EventID, so only entries linked to the caller's account
        /// can be removed this way.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteByClient(int EventID)
        {
            string ClientID = _userManager.GetUserId(User);
            // FirstOrDefault picks at most one match. If the user has no application for the
            // event, nothing is deleted and the redirect still happens.
            var application = _applicationManagement.GetAll().Where(a => a.ClientID == ClientID && a.EventID == EventID).FirstOrDefault();
            if (application != null)
            {
                _applicationManagement.Delete(application.ID.ToString());
            }
            return RedirectToAction(nameof(ProfileController.Applications), "Profile");
        }
    }
}
