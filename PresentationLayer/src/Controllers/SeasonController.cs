/*
 * Lets staff list, create, edit and delete seasons through the season service, where "Ok" marks
 * success and any other string is shown as a form error. Edit loads the season by ID, copies Start
 * and End from the posted model and saves it back; a missing season goes to the Home error page on
 * GET but becomes a form error on POST.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PresentationLayer.Controllers
{
    /// <summary>
    /// Every action is limited to the three staff roles.
    /// </summary>
    [Authorize(Roles = "Správce,Předseda,Admin")]
    public class SeasonController : Controller
    {
        /// <summary>
        /// Season Management instance
        /// </summary>
        private readonly IManagment<Season> _seasonManagement;

        public SeasonController(IManagment<Season> seasonManagement)
        {
            _seasonManagement = seasonManagement;
        }

        /// <summary>
        /// Action for displayng seasons
        /// </summary>
        /// <returns>Season view</returns>
        public IActionResult Index()
        {
            var seasons = _seasonManagement.GetAll();
            return View(seasons);
        }
        /// <summary>
        /// Action for displaying create season page
        /// </summary>
        /// <returns>Create season view</returns>
        public IActionResult Create()
        {
            return View();
        }

        /// <summary>
        /// Action for creating new season
        /// </summary>
        /// <param name="model">Season info</param>
        /// <returns>Season view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Create(Models.Season.CreateSeason model)
        {
            if (!ModelState.IsValid)
            {
                // Invalid input returns the form with the entered values.
                return View(model);
            }

            Season season = new Season()
            {
                Start = model.Start,
                End = model.End
            };

            string result = _seasonManagement.Create(season);
            if (result != "Ok")
            {
                // The service's message is shown as a model-level error, and the view is returned
                // without the model, so the entered dates are not passed back.
                ModelState.AddModelError(string.Empty, result);
                return View();
            }
                
            return RedirectToAction("Index", "Season");
            
        }

        /// <summary>
        /// Action for displaying edit season page
        /// </summary>
        /// <param name="id">Season's id</param>
        /// <returns>Edit season page</returns>
        public IActionResult Edit(int id)
        {
            // The int ID is converted to a string for the service.
            Season season = _seasonManagement.GetByID(id.ToString());

            if (season == null)
            {
                Models.Error error = new Models.Error()
                {
                    Message = BusinessLayer.ErrorClass.SeasonErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "Season"
                };

                return RedirectToAction("Error", "Home", error);
            }

            Models.Season.EditSeason model = new Models.Season.EditSeason()
            {
                ID = season.ID,
                Start = season.Start,
                End = season.End
            };

            return View(model);

        }

        /// <summary>
        /// Action for editing season
        /// </summary>
        /// <param name="model">Season's info</param>
        /// <returns>Season view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Edit(Models.Season.EditSeason model)
        {
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            Season season = _seasonManagement.GetByID(model.ID.ToString());

            if (season == null)
            {
                // A season missing at POST time is reported on the form instead of through a
                // redirect.
                ModelState.AddModelError(string.Empty, BusinessLayer.ErrorClass.SeasonErrors.NotFound(model.ID.ToString()));

                return View(model);
            }

            // Only Start and End are copied onto the stored season before it is saved.
            season.Start = model.Start;
            season.End = model.End;
            string result = _seasonManagement.Edit(season);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Index", "Season");
        }

        /// <summary>
        /// Action for deleting a season
        /// </summary>
        /// <param name="id">Season's id</param>
        /// <returns>Season view</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Delete(int id)
        {
            // The result of Delete is not read, and the list is shown either way.
            _seasonManagement.Delete(id.ToString());
            return RedirectToAction("Index", "Season");
        }
    }
}
