/*
 * Serves reservation pages and a JSON court-availability grid, using the reservation, season and
 * membership services and the Identity user manager. Edit, Delete and DeleteLongTerm share one
 * pattern: load the reservation by ID, send a not-found message to the Home Error action, then let
 * clients act only on reservations whose ClientID equals their own user ID while staff act on any,
 * and finally redirect clients to their profile reservations and everyone else to Index. Business
 * calls report success with the string "Ok"; any other string is shown as the error message.
 * GetData builds three court grids through GetCourtsAvailability, which labels half-hour slots and
 * then hands them to a client or staff pass that sets the script call each slot offers.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// Every action needs a signed-in user unless it is marked AllowAnonymous; Index narrows this
    /// further to the three staff roles.
    /// </summary>
    [Authorize]
    public class ReservationsController : Controller
    {
        /// <summary>
        /// Reservation Managemtnt instance
        /// </summary>
        private readonly IReservationManagement _reservationManagement;
        /// <summary>
        /// Membership Managemtnt instance
        /// </summary>
        private readonly IMembershipManagement _membershipManagement;
        /// <summary>
        /// Season Managemtnt instance
        /// </summary>
        private readonly IManagment<Season> _seasonManagement;
        /// <summary>
        /// UserManager instance
        /// </summary>
        private readonly UserManager<User> _userManager;

        /// <summary>
        /// ASP.NET Core resolves these four services from the dependency container whenever it
        /// creates the controller.
        /// </summary>
        public ReservationsController(IReservationManagement reservationManagement, UserManager<User> userManager,
            IMembershipManagement membershipManagement, IManagment<Season> seasonManagement)
        {
            _reservationManagement = reservationManagement;
            _userManager = userManager;
            _membershipManagement = membershipManagement;
            _seasonManagement = seasonManagement;
        }

        /// <summary>
        /// Action used for showing reservations
        /// </summary>
        /// <returns>View with reservations</returns>
        [Authorize(Roles = "Admin,Správce,Předseda")]
        public async Task<IActionResult> Index()
        {
            // Only reservations starting after the current server time are listed, so past and
            // already started ones are dropped.
            IEnumerable<Reservation> reservations = _reservationManagement.GetAll().Where(r => r.Start > DateTime.Now);

            foreach (var reservation in reservations)
            {
                // Client is filled in by looking up each reservation's ClientID through the user
                // manager, with one awaited call per reservation.
                reservation.Client = await _userManager.FindByIdAsync(reservation.ClientID);
            }

            return View(reservations.OrderBy(r => r.Start));
        }

        /// <summary>
        /// Action for creating a reservation
        /// </summary>
        /// <param name="model">Data for new reservation</param>
        /// <returns>Client reservations or all reservations based on client's role</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Create(Models.ReservationModels.CreateReservation model)
        {
 
            // Invalid input returns the view without a model.
            if (!ModelState.IsValid)
            {
                return View();
            }

            Reservation reservation = new Reservation()
            {
                Start = model.Start,
                End = model.End,
                Court = model.Court,
                LongTerm = model.LongTerm,
                Info = model.Info
            };
            // Clients always book for themselves, even if the form carries a ClientID; staff book
            // for the posted ClientID, or for themselves when it is null.
            if (model.ClientID == null || User.IsInRole("Klient"))
            {
                reservation.ClientID = _userManager.GetUserId(User);
            }
            else
            {
                reservation.ClientID = model.ClientID;
            }

            // The returned string is "Ok" on success; any other value becomes the message on the
            // error page.
            string result = _reservationManagement.Create(reservation);
            if (result != "Ok")
            {
                Models.Error error = new Models.Error()
                {
                    Message = result,
                    ViewName = "CourtAvaibility",
                    ControllerName = "Reservations"
                };
                // The Error object's properties travel as route values to the Home Error action,
                // paired here with the CourtAvaibility view of this controller.
                return RedirectToAction("Error", "Home", error);
            }

            // The redirect depends on role: clients go to their profile list and staff go to the
            // full Index.
            if (User.IsInRole("Klient"))
            {
                return RedirectToAction("Reservations", "Profile");
            }

            return RedirectToAction("Index", "Reservations");
        }

        /// <summary>
        /// Action for displaying reservation's detail
        /// </summary>
        /// <param name="id">Reservation's id</param>
        /// <returns>Rservation detail or client's reservations</returns>
        public IActionResult Detail(int id)
        {
            // The service takes IDs as strings, so the int route value is converted first.
            Reservation result = _reservationManagement.GetByID(id.ToString());
  
            string user = _userManager.GetUserId(User);
      
            if (result == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ReservationErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Home"
                };
                return RedirectToAction("Error", "Home", error);
            }

            // A client may only view their own reservation; any other ID sends them back to their
            // profile list without an error message, while staff can view any reservation.
            if (User.IsInRole("Klient"))
            {
                if (result.ClientID == user)
                {
                    return View(result);
                }
                return RedirectToAction("Reservations", "Profile");
            }
            
            return View(result);
        }

        /// <summary>
        /// Action for showing avaibility of courts
        /// </summary>
        /// <returns>Reservations page</returns>
        [AllowAnonymous]
        public IActionResult CourtAvaibility()
        {
            return View();
        }
        /// <summary>
        /// Action for editing reservation
        /// </summary>
        /// <param name="id">Reservation's id</param>
        /// <returns>Edit view</returns>
        [Authorize]
        public IActionResult Edit(int id)
        {     
            Reservation result = _reservationManagement.GetByID(id.ToString());
            if (result == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ReservationErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Home"
                };
                return RedirectToAction("Error", "Home", error);
            }
            string user = _userManager.GetUserId(User);
            // A client asking for another client's reservation is redirected before any of its
            // data is put into a model.
            if (User.IsInRole("Klient") && result.ClientID != user)
            {
                return RedirectToAction("Reservations", "Profile");
            }

            // Date keeps only the day part of Start, so a 14:30 start yields that same day at
            // 0:00.
            Models.ReservationModels.EditReservation model = new Models.ReservationModels.EditReservation()
            {
                ID = result.ID,
                Start = result.Start,
                End = result.End,
                Court = result.Court,
                Date = result.Start.Date
            };

            return View(model);
        }

        /// <summary>
        /// Action used for editing reservation
        /// </summary>
        /// <param name="model">Data for edit reservaton</param>
        /// <returns>Client reservations or all reservations based on client's role</returns>
        [Authorize]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(Models.ReservationModels.EditReservation model)
        {
            // Unlike Create, invalid edit input goes to the error page with a fixed message rather
            // than back to the form.
            if (!ModelState.IsValid)
            {
                Models.Error error = new Models.Error()
                {
                    Message = "Rezervaci nelze upravit, protože zadané údaje byly nevalidní, zkuste to prosím znovu",
                    ViewName = "Index",
                    ControllerName = "Home"
                };

                return RedirectToAction("Error", "Home", error);
            }

            Reservation reservation = _reservationManagement.GetByID(model.ID.ToString());
            string user = _userManager.GetUserId(User);
            if (reservation == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ReservationErrors.NotFound(model.ID.ToString()),
                    ViewName = "Index",
                    ControllerName = "Home"
                };
                return RedirectToAction("Error", "Home", error);
            }

            // The new Start, End and Court are copied onto the loaded entity, but they are only
            // saved through one of the Edit calls below.
            reservation.Start = model.Start;
            reservation.End = model.End;
            reservation.Court = model.Court;
            // For a client, Edit runs only when the reservation is theirs; otherwise nothing is
            // saved and the request still redirects to their profile list.
            if (User.IsInRole("Klient"))
            {
                if (reservation.ClientID == user)
                {
                    string result = _reservationManagement.Edit(reservation);

                    if (result != "Ok")
                    {
                        Models.Error error = new Models.Error()
                        {
                            Message = result,
                            ViewName = "Reservations",
                            ControllerName = "Profile"
                        };
                        return RedirectToAction("Error", "Home", error);
                    }
                }
            }
            else
            {
                // Staff may edit any reservation; a failed edit sends them to the error page
                // paired with the reservations Index.
                string result = _reservationManagement.Edit(reservation);

                if (result != "Ok")
                {
                    Models.Error error = new Models.Error()
                    {
                        Message = result,
                        ViewName = "Index",
                        ControllerName = "Reservations"
                    };
                    return RedirectToAction("Error", "Home", error);
                }
            }

            if (User.IsInRole("Klient"))
            {
                return RedirectToAction("Reservations", "Profile");
            }

            return RedirectToAction("Index", "Reservations");
        }

        /// <summary>
        /// Action for deleting a reservation
        /// </summary>
        /// <param name="id">Reservation's id</param>
        /// <returns>Client reservations or all reservations based on client's role</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize]
        public IActionResult Delete(int id)
        {

            Reservation reservation = _reservationManagement.GetByID(id.ToString());
            if (reservation == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ReservationErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Home"
                };
                return RedirectToAction("Error", "Home", error);
            }
            string user = _userManager.GetUserId(User);

            // A client's delete only happens when they own the reservation; otherwise nothing is
            // removed and they are redirected as usual.
            if (User.IsInRole("Klient"))
            {
                if (reservation.ClientID == user)
                {
                    // A long-term reservation whose LongTermReservationID is 0 is removed through
                    // RemoveLongTermReservation with its own ID; every other reservation,
                    // including a long-term one with a nonzero LongTermReservationID, goes through
                    // Delete.
                    if (reservation.LongTerm && reservation.LongTermReservationID == 0)
                    {
                        _reservationManagement.RemoveLongTermReservation(reservation.ID.ToString());
                    }
                    else
                    {
                        _reservationManagement.Delete(id.ToString());
                    }
                }
            }
            else
            {
                // Same branching as the client path, without the ownership check.
                if (reservation.LongTerm && reservation.LongTermReservationID == 0)
                {
                    _reservationManagement.RemoveLongTermReservation(reservation.ID.ToString());
                }
                else
                {
                    _reservationManagement.Delete(id.ToString());
                }
            }

            if (User.IsInRole("Klient"))
            {
                return RedirectToAction("Reservations", "Profile");
            }

            return RedirectToAction("Index", "Reservations");
        }

        /// <summary>
        /// Action for removing all the long-time reservations
        /// </summary>
        /// <param name="id">Reservation's id</param>
        /// <returns>Client reservations or all reservations based on client's role</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteLongTerm(int id)
        {
            Reservation reservation = _reservationManagement.GetByID(id.ToString());
            if (reservation == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.ReservationErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Home"
                };
                return RedirectToAction("Error", "Home", error);
            }
            string user = _userManager.GetUserId(User);
            // RemoveLongTermReservation receives the posted ID for owners and for staff, and the
            // LongTerm flag is not checked here.
            if (User.IsInRole("Klient"))
            {
                if (reservation.ClientID == user)
                {
                    _reservationManagement.RemoveLongTermReservation(id.ToString());
                }
            }
            else
            {
                _reservationManagement.RemoveLongTermReservation(id.ToString());
            }

            if (User.IsInRole("Klient"))
            {
                return RedirectToAction("Reservations", "Profile");
            }

            return RedirectToAction("Index", "Reservations");
        }

        /// <summary>
        /// Action for getting avaibility of all courts on a given day
        /// </summary>
        /// <param name="date">Day of avaibility</param>
        /// <returns>Avaibility of courts</returns>
        [AllowAnonymous]
        [HttpGet]
        public JsonResult GetData(DateTime date)
        {
            // Courts 1 to 3 are fixed, and each gets its own grid for the requested day;
            // AllowAnonymous lets signed-out visitors load it.
            Models.ReservationModels.CourtsAvaibility avaibility = new Models.ReservationModels.CourtsAvaibility()
            {
                CourtOne = GetCourtsAvailability(1, date),
                CourtTwo = GetCourtsAvailability(2, date),
                CourtThree = GetCourtsAvailability(3, date)
            };

            return Json(avaibility);
        }

        /// <summary>
        /// Builds half-hour records of a court's avaibility for a given day
        /// </summary>
        /// <param name="court">Court's number</param>
        /// <param name="date">Day of avaibility</param>
        /// <returns>Records of court's avaibility</returns>
        private IEnumerable<Models.ReservationModels.ReservationRecord> GetCourtsAvailability(int court, DateTime date)
        {
            List<Models.ReservationModels.ReservationRecord> records = new List<Models.ReservationModels.ReservationRecord>();
            // Only reservations on this court that start on the requested day are kept, so one
            // that began on the previous day does not mark any slot.
            List<Reservation> reservations = _reservationManagement.GetAll()
                .Where(r => r.Start.Date == date.Date && r.Court == court).ToList();

            // Slots are generated from 8:00 for as long as the slot start is before 19:30, which
            // gives 23 half-hour slots, the last at 19:00.
            DateTime start = date.Date.Add(new TimeSpan(8, 0, 0));
            DateTime end = date.Date.Add(new TimeSpan(19, 30, 0));
            // The day is open only if a season's Start to End range contains date, and the first
            // such season is used; with none, every slot is marked closed.
            Season season = _seasonManagement.GetAll().Where(s => s.Start <= date && s.End >= date).FirstOrDefault();

            while (start.TimeOfDay < end.TimeOfDay)
            {
                // NotSignIn() is the default function, and signed-out visitors keep it on every
                // open slot because neither role pass below runs for them.
                Models.ReservationModels.ReservationRecord record = new Models.ReservationModels.ReservationRecord()
                {
                    Function = "NotSignIn()",
                    Time = start
                };

                // Labels are closed outside a season, free when no reservation covers the slot
                // start, and empty when one does. A reservation covers a slot when Start <= slot <
                // End, so 9:00 to 10:00 covers 9:00 and 9:30 but not 10:00.
                if (season == null)
                {
                    record.Function = "";
                    record.Avaibility = "closed";
                }
                else if (reservations.Where(r => r.Start <= start && r.End > start).FirstOrDefault() == null)
                {
                    // A slot starting exactly now already counts as past and gets the past suffix.
                    if (start <= DateTime.Now)
                    {
                        record.Avaibility += "free past";
                    }
                    else
                    {
                        record.Avaibility = "free";
                    }
                }
                else if (start <= DateTime.Now)
                {
                    record.Avaibility = "empty past";
                }
                else
                {
                    record.Avaibility = "empty";
                }

                records.Add(record);
                start = start.AddMinutes(30);
            }

            // Closed days skip the role passes, so their records keep the empty function set
            // above.
            if (season == null)
            {
                return records;
            }

            // A user in the Klient role gets the client pass even if they also hold a staff role.
            if (User.IsInRole("Klient"))
            {
                return GetAvaibilityClient(records, court);
            }

            // Signed-in users with none of these roles get the records unchanged.
            if (User.IsInRole("Správce") || User.IsInRole("Předseda") || User.IsInRole("Admin"))
            {
                return GetAvaibilityAdmin(records, court);
            }

            return records;
        }

        /// <summary>
        /// Sets reservation functions of free records for a client
        /// </summary>
        /// <param name="reservationRecords">Records of court's avaibility</param>
        /// <param name="court">Court's number</param>
        /// <returns>Records of court's avaibility</returns>
        private IEnumerable<Models.ReservationModels.ReservationRecord> GetAvaibilityClient(IEnumerable<Models.ReservationModels.ReservationRecord> reservationRecords, int court)
        {
            // Records are changed in place, and the same sequence is returned.
            foreach (var record in reservationRecords)
            {
                if (record.Avaibility == "free")
                {
                    // Only future free slots become bookable; for example, a free 8:30 slot on
                    // court 2 gets Reserve("8:30",2), since H:mm writes the hour without a leading
                    // zero.
                    record.Function = "Reserve(\"" + record.Time.ToString("H:mm") + "\"," + court.ToString() + ")";
                }
                else
                {
                    record.Function = "";
                }
            }

            return reservationRecords;
        }

        /// <summary>
        /// Sets reservation functions of free records and marks reservations of members for an administrator
        /// </summary>
        /// <param name="reservationRecords">Records of court's avaibility</param>
        /// <param name="court">Court's number</param>
        /// <returns>Records of court's avaibility</returns>
        private IEnumerable<Models.ReservationModels.ReservationRecord> GetAvaibilityAdmin(IEnumerable<Models.ReservationModels.ReservationRecord> reservationRecords, int court)
        {
            foreach (var record in reservationRecords)
            {
                // Free slots get ReserveAdmin with the same arguments, while past slots keep the
                // function they were built with.
                if (record.Avaibility == "free")
                {
                    record.Function = "ReserveAdmin(\"" + record.Time.ToString("H:mm") + "\"," + court.ToString() + ")";
                }
                else if (record.Avaibility == "empty")
                {
                    // For an occupied future slot, the covering reservation on this court is
                    // fetched again from all reservations, and the slot is relabelled membership
                    // when its client has an active membership.
                    record.Function = "";
                    Reservation reservation = _reservationManagement.GetAll()
                        .Where(r => r.Court == court && r.Start <= record.Time && r.End > record.Time).FirstOrDefault();

                    if (reservation != null)
                    {
                        Membership membership = _membershipManagement.GetClientMemeberships(reservation.ClientID)
                            .Where(m => m.State == Membership.MembershipState.Active).FirstOrDefault();

                        if (membership != null)
                        {
                            record.Avaibility = "membership";
                        }
                    }
                }
            }

            return reservationRecords;
        }
    }
}
