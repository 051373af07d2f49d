/*
 * Validates, stores and queries event applications through repositories for applications and
 * events, with UserManager used to resolve the applying client. Create and EditAsync return the
 * string "Ok" on success and a Czech error message otherwise, so callers compare against "Ok"
 * rather than catching exceptions. Create runs CheckAtributtes, confirms that the event exists and
 * that its deadline has not passed, then allows one application per client and event before
 * inserting. EditAsync repeats the event and duplicate checks but not the deadline check. The
 * remaining methods filter the full repository listing in memory by client or event ID.
 */
using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace BusinessLayer.Implementations
{
    public class ApplicationManagement : IApplicationManagement
    {
        private readonly IRepository<Application> _applicationRepository;
        private readonly IRepository<Event> _eventRepository;
        private readonly UserManager<User> _userManager;

        public ApplicationManagement(IRepository<Application> applicationRepository, IRepository<Event> eventRepository, UserManager<User> userManager)
        {
            _applicationRepository = applicationRepository;
            _eventRepository = eventRepository;
            _userManager = userManager;
        }

        public async Task<string> Create(Application application)
        {
            // CheckAtributtes signals failure with an empty string, so any result other than "Ok"
            // stops creation before any lookup.
            if (CheckAtributtes(application) != "Ok") return "Přihlášku nelze vytvořit, protože nebyly zadány všechny požadované údaje a nebo některý údaj byl nevalidní. Zkuste to prosím znovu";

            User user = await _userManager.FindByIdAsync(application.ClientID);
            // The user is looked up before its ID is checked for null; applications without a
            // ClientID are allowed further down.
            Event ev = _eventRepository.GetByID(application.EventID.ToString());

            if (ev == null) return ApplicationErrors.EventNotFound(application.EventID.ToString());

            // Value throws InvalidOperationException when the event has no EndOfApplications, so
            // an event that accepts applications is expected to carry a deadline.
            DateTime EndOfApplications = ev.EndOfApplications.Value;

            // There are five minutes of grace after the deadline: with a deadline of 18:00, a
            // request at 18:04 is accepted and one at 18:06 is rejected.
            if (DateTime.Now > EndOfApplications.AddMinutes(5))
                return ApplicationErrors.EndOfApplication(EndOfApplications, ev.OrganizerPhone);

            if (application.ClientID != null)
            {
                if (user == null) return ApplicationErrors.UserNotFound(application.ClientID);

                // One application per user per event. Anonymous applications (no ClientID) skip this
                // check.
                Application duplicateApplication = _applicationRepository.Get().Where(a => a.ClientID == application.ClientID && a.EventID == application.EventID).FirstOrDefault();

                if (duplicateApplication == null)
                {
                    try
                    {
                        // Insert stages the entity and Save commits it. Any exception from either
                        // call becomes the generic Czech failure message.
                        _applicationRepository.Insert(application);
                        _applicationRepository.Save();
                    }
                    catch (Exception)
                    {
                        return "Přihlášku se nepodařilo vytvořit, zkuste to prosím znovu";
                    }

                }
                else
                {
                    return ApplicationErrors.UserSigned(user.FirstName, user.LastName);
                }
            }
            else
            {
                try
                {
                    _applicationRepository.Insert(application);
                    _applicationRepository.Save();
                }
                catch (Exception)
                {
                    return "Přihlášku se nepodařilo vytvořit, zkuste to prosím znovu";
                }

            }
            return "Ok";
        }
        public async Task<string> EditAsync(Application application)
        {
            User user = await _userManager.FindByIdAsync(application.ClientID);
            if (_eventRepository.GetByID(application.EventID.ToString()) == null) return ApplicationErrors.EventNotFound(application.EventID.ToString());

            // Unlike Create, neither the attribute check nor the application deadline is applied
            // on edit.
            if (application.ClientID != null)
            {
                if (user == null) return ApplicationErrors.UserNotFound(application.ClientID);

                // Excludes the application being edited, so saving it unchanged is not seen as a
                // duplicate. If a duplicate is found, nothing is updated and an error is
                // returned.
                Application existingApplication = _applicationRepository.Get().Where(a => a.ClientID == application.ClientID && a.EventID == application.EventID && a.ID != application.ID).FirstOrDefault();

                if (existingApplication == null)
                {
                    try
                    {
                        _applicationRepository.Update(application);
                        _applicationRepository.Save();
                    }
                    catch (Exception)
                    {
                        return "Přihlášku se nepodařilo upravit, zkuste to prosím znovu";
                    }
                }
                else
                {
                    return ApplicationErrors.UserSigned(user.FirstName, user.LastName);
                }
            }
            else
            {
                try
                {
                    _applicationRepository.Update(application);
                    _applicationRepository.Save();
                }
                catch (Exception)
                {
                    return "Přihlášku se nepodařilo upravit, zkuste to prosím znovu";
                }
            }
            return "Ok";
        }
        public IEnumerable<Application> GetAll()
        {
            return _applicationRepository.Get();
        }
        public Application GetByID(string id)
        {
            return _applicationRepository.GetByID(id);
        }
        public IEnumerable<Application> GetClientApplications(string id)
        {
            return _applicationRepository.Get().Where(a => a.ClientID == id);
        }
        public IEnumerable<Application> GetEventApplication(string id)
        {
            // int.Parse runs inside the filter, so a non-numeric id throws FormatException when
            // the result is enumerated, not when this method returns.
            return _applicationRepository.Get().Where(a => a.EventID == int.Parse(id));
        }

        public void Delete(string id)
        {
            _applicationRepository.Delete(id);
            _applicationRepository.Save();
        }
        public void DeleteClientApplications(string id)
        {
            // All matching applications are staged for deletion and committed together by the
            // single Save after the loop.
            IEnumerable<Application> applications = _applicationRepository.Get().Where(a => a.ClientID == id);
            foreach (var app in applications)
            {
                _applicationRepository.Delete(app.ID.ToString());
            }
            _applicationRepository.Save();
        }
        public IEnumerable<Application> GetClientApplicationsByWeek(string id)
        {
            // Returns this client's applications whose event starts after the current moment and
            // no later than the date six days from today. For example, run on a Wednesday, it
            // includes events up to the following Tuesday.
            DateTime today = DateTime.Today;
            int dayOfWeek = (int)today.DayOfWeek;
            DateTime firstDayOfWeek = today.AddDays(-(dayOfWeek - 1));
            DateTime lastDayOfWeek = today.AddDays(6);

            IEnumerable<Application> applications= _applicationRepository.Get().Where(a => a.ClientID == id);
            foreach (var application in applications)
            {
                // Each application's Event is loaded separately by EventID, so the filter below
                // can read Event.Start.
                application.Event = _eventRepository.GetByID(application.EventID.ToString());
            }
            IEnumerable<Application> userApplications = applications.Where(a => a.Event.Start > DateTime.Now && a.Event.Start.Date <= lastDayOfWeek.Date);
            return userApplications;
        }

        public string CheckAtributtes(Application model)
        {
            // A name must be one capital from the listed set followed by 1 to 29 lowercase
            // characters, 2 to 30 characters in all, such as "Novák".
            Regex regex = new Regex(@"^[A-ZĚŠČŘŽÝÁÍÉÚŮ]{1}[a-žěščřžýáíéúů]{1,29}$");
            // A phone number takes an optional +420 prefix and nine digits with a non-zero first
            // digit, optionally split into groups of three by single spaces. Both "+420 603 123
            // 456" and "603123456" match.
            Regex regexForPhone = new Regex(@"^(\+420){0,1}(\s){0,1}[1-9]{1}(\d){2}(\s){0,1}(\d){3}(\s){0,1}(\d){3}$");

            // A missing first name, last name or phone fails here, before the regexes, since
            // Regex.IsMatch throws on null input.
            if (!(model.FirstName != null && model.LastName != null && model.Phone != null))
            {
                return "";
            }
            if (!(regex.IsMatch(model.FirstName) && regex.IsMatch(model.LastName)) || !regexForPhone.IsMatch(model.Phone))
            {
                return "";
            }
            return "Ok";
        }
    }
}
