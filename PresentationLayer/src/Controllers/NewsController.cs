/*
 * Publishes news items. List and detail carry no role attribute of their own, while create, edit
 * and delete each require one of three roles. Writes go through a generic management service that
 * answers "Ok" on success. The author's name and the publish time are filled in on the server from
 * the signed-in user and the current clock, not from the form. Items that cannot be found send an
 * Error model to the home controller's Error action, pointing back to the news list.
 */
using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using PresentationLayer.Models;
using PresentationLayer.Models.NewsModels;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace PresentationLayer.Controllers
{
    public class NewsController : Controller
    {
        private readonly IManagment<News> _newsManagment;
        /// <summary>
        /// This is used only to resolve the signed-in user, so that their first and last name can
        /// be written as the author.
        /// </summary>
        private readonly UserManager<User> _userManager;

        public NewsController(IManagment<News> newsManagment, UserManager<User> userManager)
        {
            _newsManagment = newsManagment;
            _userManager = userManager;
        }

        public IActionResult Index()
        {
            var news = _newsManagment.GetAll();
            return View(news);
        }

        public IActionResult Detail(int id)
        {
            var news = _newsManagment.GetByID(id.ToString());

            if (news == null)
            {
                Error error = new Error()
                {
                    Message = NewsErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "News",
                };

                return RedirectToAction("Error", "Home", error);
            }

            return View(news);
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        public IActionResult Create()
        {
            return View();
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create(CreateNews model)
        {
            if (!ModelState.IsValid)
            {
                return View();
            }

            // GetUserAsync resolves the user from the request's claims principal.
            var user = await _userManager.GetUserAsync(User);
            // The publish date is the server's local time at creation. Author is stored as plain
            // text, the first and last names joined by one space, so later changes to the user's
            // name do not reach existing items.
            var news = new News()
            {
                DateOfPublish = DateTime.Now,
                Title = model.Title,
                Text = model.Text,
                Author = $"{user.FirstName} {user.LastName}",
            };
            var result = _newsManagment.Create(news);

            if (result != "Ok")
            {
                ModelState.AddModelError(string.Empty, result);
                return View(model);
            }

            return RedirectToAction("Index", "News");
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        public IActionResult Edit(int id)
        {
            var news = _newsManagment.GetByID(id.ToString());

            if (news == null)
            {
                Error error = new Error()
                {
                    Message = NewsErrors.NotFound(id.ToString()),
                    ViewName = "Index",
                    ControllerName = "News",
                };

                return RedirectToAction("Error", "Home", error);
            }

            // Only ID, title and text go to the form, since date and author are set again on save.
            var model = new EditNews()
            {
                ID = news.ID,
                Title = news.Title,
                Text = news.Text,
            };

            return View(model);
        }

        [Authorize(Roles = "Admin,Správce,Předseda")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(EditNews model)
        {
            // The user is fetched first because saving replaces the author with whoever makes the
            // edit.
            var user = await _userManager.GetUserAsync(User);

            var news = _newsManagment.GetByID(model.ID.ToString());

            if (news == null)
            {
                Error error = new Error()
                {
                    Message = NewsErrors.NotFound(model.ID.ToString()),
                    ViewName = "Index",
                    ControllerName = "News",
                };

                return RedirectToAction("Error", "Home", error);
            }

            news.Title = model.Title;
            news.Text = model.Text;
            // Editing resets the publish date to now, so an edited item shows the time of its last
            // edit rather than its first publication.
            news.DateOfPublish = DateTime.Now;
            news.Author = $"{user.FirstName} {user.LastName}";
            var result = _newsManagment.Edit(news);

            if (result != "Ok")
            {                
                ModelState.AddModelError(string.Empty, result);
            }

            // The redirect goes to the item's detail page in every case, whether or not the save
            // returned "Ok".
            return RedirectToAction("Detail","News",new { id = model.ID});
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [Authorize(Roles = "Admin,Správce,Předseda")]
        public IActionResult Delete(int id)
        {
            // The service's answer is not read, and the list is shown again.
            _newsManagment.Delete(id.ToString());

            return RedirectToAction("Index", "News");
        }
    }
}
