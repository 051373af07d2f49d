/*
 * Serves the event pages: the public list split into upcoming and past events, the public detail
 * page, and Admin/Předseda forms that create, edit and delete events through IEventManagement.
 * Create and Edit copy the form fields onto an Event, pass court availability as a list of three
 * booleans, and show any result other than "Ok" as a message on the form. The admin detail page
 * combines the event, its applications from IApplicationManagement, and the users from
 * IUserManagement who have not signed up yet. It packs these into an EventApplication model, the
 * same type ApplicationController.Create accepts.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using PresentationLayer.Models;
using PresentationLayer.Models.EventModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// There is no class-level Authorize, so Index and Detail are open to anonymous visitors while
    /// the other actions restrict themselves by role.
    /// </summary>
    public class EventsController : Controller
    {
        private readonly IEventManagement _eventManagement;

        private readonly IApplicationManagement _applicationManagement;

        /// <summary>
        /// User management service; DetailAdmin uses its GetAll to list the accounts that could
        /// still be signed up.
        /// </summary>
        private readonly IUserManagement _clientManagement;

        public EventsController(IEventManagement eventManagement, IApplicationManagement applicationManagement, IUserManagement clientManagament)
        {
            _eventManagement = eventManagement;
            _applicationManagement = applicationManagement;
            _clientManagement = clientManagament;
        }

        public IActionResult Index()
        {
            // An event whose Start equals the current time counts as past because the split uses >
            // and <=. For example, with the time at 10:00, events starting at 9:00 and 10:00 are
            // past and one at 11:00 is future. Both lists are sorted by Start ascending, so past
            // events show oldest first.
            EventsModel model = new EventsModel
            {
                FutureEvents = _eventManagement.GetAll()
                               .Where(e => e.Start > DateTime.Now)
                               .OrderBy(t => t.Start),
                PastEvents = _eventManagement.GetAll()
                               .Where(e => e.Start <= DateTime.Now)
                               .OrderBy(t => t.Start)
            };
            return View(model);
        }

        [Authorize(Roles = "Admin,Předseda")]
        public IActionResult Create()
        {
            // ViewBag does not survive between requests, so every path that renders the Create or
            // Edit view fills Types again with all EventType values.
            ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();
            return View();
        }

        /// <summary>
        /// Builds a new Event from the form. Type arrives as the name of an EventType member and is
        /// parsed with Enum.Parse, which throws instead of returning a default for an unknown name.
        /// Court availability goes to the business layer in the order CourtOne, CourtTwo,
        /// CourtThree, which matches how Edit reads courts 1, 2 and 3 back.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Admin,Předseda")]
        public IActionResult Create(CreateEvent model)
        {
            if (!ModelState.IsValid)
            {
                ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();
                return View();
            }
            Event e = new Event();

            //vytvoření objektu pro komunikaci s logikou
            e.Name = model.Name;
            e.Type = (Event.EventType)Enum.Parse(typeof(Event.EventType), model.Type);
            e.Start = model.Start;
            e.End = model.End;
            e.Description = model.Description;
            e.OrganizerName = model.OrganizerName;
            e.OrganizerPhone = model.OrganizerPhone;
            e.Venue = model.Venue;
            e.EndOfApplications = model.EndOfApplications;
            e.EntryFee = model.EntryFee;

            //vytvoření listu s dostupností jednotlivý kurtů
            List<bool> courts = new List<bool> { model.CourtOne, model.CourtTwo, model.CourtThree };

            //spuštění logiky
            string result = _eventManagement.Create(e, courts);

            //kontrola výsledku
            if (result != "Ok")
            {
                // Business-rule failures appear as a model-wide error on the redisplayed form.
                ModelState.AddModelError(string.Empty, result);
                ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();
                return View(model);
            }
            return RedirectToAction(nameof(EventsController.Index), "Events");
        }

        /// <summary>
        /// Deletes the event by id for Admin and Předseda users and returns to the list whatever
        /// Delete does.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Admin,Předseda")]
        public IActionResult Delete(int id)
        {
            _eventManagement.Delete(id.ToString());
            return RedirectToAction(nameof(EventsController.Index), "Events");
        }

        /// <summary>
        /// Fills the edit form from the stored event. Type is turned back into its member name so
        /// it matches the string the post parses. Each court box is ticked when the event's Courts
        /// collection has an entry with that court number.
        /// </summary>
        [Authorize(Roles = "Admin,Předseda")]
        public IActionResult Edit(int id)
        {
            Event e = _eventManagement.GetByID(id.ToString());

            //vytvoření View Modelu pro stránku Edit
            EditEvent model = new EditEvent
            {
                EventID = e.ID,
                Name = e.Name,
                Venue = e.Venue,
                EntryFee = e.EntryFee,
                Description = e.Description,
                OrganizerName = e.OrganizerName,
                OrganizerPhone = e.OrganizerPhone,
                Type = Enum.GetName(typeof(Event.EventType), e.Type),
                EndOfApplications = e.EndOfApplications,
                Start = e.Start,
                End = e.End,
                CourtOne = e.Courts.Any(c => c.Court == 1),
                CourtTwo = e.Courts.Any(c => c.Court == 2),
                CourtThree = e.Courts.Any(c => c.Court == 3)
            };
            //uložení všech dostupných typů události
            ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();

            return View(model);
        }

        /// <summary>
        /// Applies the form to the event reloaded by EventID, so fields outside the form, such as
        /// ID, keep their stored values. On success it shows the public Detail page for that ID.
        /// </summary>
        [Authorize(Roles = "Admin,Předseda")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(EditEvent model)
        {
            if (!ModelState.IsValid)
            {
                //uložení všech dostupných typů události
                ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();
                return View(model);
            }

            //najití contextu 
            Event e = _eventManagement.GetByID(model.EventID.ToString());

            //úprava dat
            e.Name = model.Name;
            e.Type = (Event.EventType)Enum.Parse(typeof(Event.EventType), model.Type);
            e.Venue = model.Venue;
            e.Start = model.Start;
            e.End = model.End;
            e.EndOfApplications = model.EndOfApplications;
            e.OrganizerName = model.OrganizerName;
            e.OrganizerPhone = model.OrganizerPhone;
            e.EntryFee = model.EntryFee;
            e.Description = model.Description;

            //vytvoření listu s dostupností jednotlivý kurtů
            List<bool> courts = new List<bool> { model.CourtOne, model.CourtTwo, model.CourtThree };

            //spuštění logiky
            string result = _eventManagement.Edit(e, courts);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                ViewBag.Types = Enum.GetValues(typeof(Event.EventType)).Cast<Event.EventType>().ToList();
                return View(model);
            }

            return RedirectToAction(nameof(EventsController.Detail), "Events", new { id = e.ID });
        }

        /// <summary>
        /// Public detail page. A missing event redirects to Home's Error with a message containing
        /// the id and Events/Index as the way back.
        /// </summary>
        public IActionResult Detail(int id)
        {
            //najití události
            Event e = _eventManagement.GetByID(id.ToString());
            //pokud by náhodou nenašla, přejdu na chybu s informací pro uživatele
            if (e == null)
            {
                Models.Error err = new Models.Error
                {
                    Message = "Událost s id: " + id.ToString() + " se nepodařilo nalézt v DB",
                    ViewName = nameof(EventsController.Index),
                    ControllerName = "Events"
                };
                return RedirectToAction(nameof(HomeController.Error), "Home", err);
            }

            //kontrola zda je klient již přihlášený
            string ClientID = User.FindFirstValue(ClaimTypes.NameIdentifier);
            // ClientSigned becomes true when some application for this event has a ClientID equal
            // to the current user's NameIdentifier claim.
            Application Signed = _applicationManagement.GetAll().
                                 Where(a => a.EventID == id && a.ClientID == ClientID).
                                 FirstOrDefault();

            //vytvoření View Modelu pro stránku Detail
            EventDetail model = new EventDetail
            {
                Event = e,
                ClientSigned = !(Signed is null)
            };

            return View(model);
        }

        /// <summary>
        /// Admin page for one event, open to Admin, Předseda and Správce users. Events without
        /// EndOfApplications are sent to the public Detail page instead.
        /// </summary>
        [Authorize(Roles = "Admin,Předseda,Správce")]
        public IActionResult DetailAdmin(int id)
        {
            //najití události
            Event e = _eventManagement.GetByID(id.ToString());
            //pokud by náhodou nenašla, přejdu na chybu s informací pro uživatele
            if (e == null)
            {
                Models.Error err = new Models.Error
                {
                    Message = "Událost s id: " + id.ToString() + " se nepodařilo nalézt v DB",
                    ViewName = nameof(EventsController.Index),
                    ControllerName = "Events"
                };
                return RedirectToAction(nameof(HomeController.Error), "Home", err);
            }
            //pokud událost nemá uzávěrku přihlášek, přejdu na Detail
            if (!e.EndOfApplications.HasValue)
            {
                return RedirectToAction(nameof(EventsController.Detail), "Events", new { id = id });
            }

            //vytvoření listu klientů kteří nejsou přihlášení
            IEnumerable<User> clients = _clientManagement.GetAll();
            List<User> outClients = new List<User>();

            // For each user, all applications are fetched again and searched for one on this event
            // with that user's id, and users with none are collected. For example, with users A, B
            // and C where only B has applied, outClients ends up as A and C.
            foreach (var item in clients)
            {
                var sign = _applicationManagement.GetAll().
                           Where(a => a.EventID == id && a.ClientID == item.Id)
                           .FirstOrDefault();
                if (sign is null)
                {
                    outClients.Add(item);
                }
            }

            //vytvoření View Modelu pro stránku Detail Admin
            EventApplication model = new EventApplication
            {
                Applications = _applicationManagement.GetEventApplication(id.ToString()),
                Event = e,
                Clients = outClients
            };

            // Applications comes from GetEventApplication for this event id, which is separate
            // from the per-user search above.
            return View(model);
        }
    }
}
