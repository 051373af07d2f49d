/*
 * Serves the site's landing pages as an ASP.NET Core MVC controller. Index sends users in the
 * "Klient" role on to Client, which resolves the signed-in user through UserManager and builds a
 * ClientHome model from that user's reservations and applications by week. The remaining actions
 * only render their views, with Error passing on a model bound from the request.
 */
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using PresentationLayer.Models;
using PresentationLayer.Models.HomeModels;
using System.Threading.Tasks;

namespace PresentationLayer.Controllers
{
    public class HomeController : Controller
    {
        private readonly UserManager<User> _userManager;

        private readonly IReservationManagement _reservationManagement;

        private readonly IApplicationManagement _applicationManagement;

        public HomeController(UserManager<User> userManager, IReservationManagement reservationManagement, IApplicationManagement applicationManagement)
        {
            _userManager = userManager;
            _reservationManagement = reservationManagement;
            _applicationManagement = applicationManagement;
        }

        public IActionResult Index()
        {
            // Only the client role is redirected; anonymous visitors and users in other roles get
            // the generic home view.
            if (User.IsInRole("Klient"))
            {
                return RedirectToAction(nameof(HomeController.Client), "Home");
            }
            return View();
        }

        /// <summary>
        /// Restricted to the same role name that Index checks, so the redirect and this
        /// authorization must stay in step.
        /// </summary>
        [Authorize(Roles = "Klient")]
        public async Task<IActionResult> Client()
        {
            //najití uživatele
            User user = await _userManager.GetUserAsync(User);
            //vytvoření View Modelu pro stránku Client
            ClientHome model = new ClientHome
            {
                Reservations = _reservationManagement.GetClientReservationsByWeek(user.Id),
                Applications = _applicationManagement.GetClientApplicationsByWeek(user.Id),
                Client = user
            };

            return View(model);
        }

        public IActionResult Privacy()
        {
            return View();
        }

        /// <summary>
        /// The Error model is filled by MVC model binding from the incoming request values.
        /// </summary>
        public IActionResult Error(Error model)
        {
            return View(model);
        }

        public IActionResult Unauthorized()
        {
            return View();
        }
    }
}
