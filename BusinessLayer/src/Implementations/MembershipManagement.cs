using BusinessLayer.ErrorClass;
using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BusinessLayer.Implementations
{
    /// <summary>
    /// Service behind membership screens. Every write method returns "Ok" on success or a Czech
    /// message meant for the user.
    /// </summary>
    public class MembershipManagement : IMembershipManagement
    {
        private readonly IRepository<Membership> _membershipRepository;
        private readonly IRepository<MembershipType> _membershipTypeRepository;
        private readonly IRepository<Season> _seasonRepository;
        private readonly UserManager<User> _userManager;


        public MembershipManagement(IRepository<Membership> membershipRepository, IRepository<MembershipType> membershipTypeRepository,
            IRepository<Season> seasonRepository, UserManager<User> userManager)
        {

            _membershipRepository = membershipRepository;
            _membershipTypeRepository = membershipTypeRepository;
            _seasonRepository = seasonRepository;
            _userManager = userManager;
        }

        /// <summary>
        /// Method that creates new membership in a database
        /// </summary>
        /// <param name="membership">Membership to create</param>
        /// <returns>Returns string that represents erorr message or Ok if everything is ok</returns>
        public async Task<string> Create(Membership membership)
        {
            // The user found here is not used again in this method.
            User user = await _userManager.FindByIdAsync(membership.ClientID);

            //Set state of membership: Active when it starts today, Waiting when it starts later
            if (membership.Start.ToShortDateString() != DateTime.Now.ToShortDateString())
                membership.State = Membership.MembershipState.Waiting;
            else
                membership.State = Membership.MembershipState.Active;
            // The end date comes from the chosen type, so any end date sent in with the membership
            // is overwritten.
            MembershipType membershipType = _membershipTypeRepository.GetByID(membership.MembershipTypeID.ToString());
            // Season-long types end at the end of a season. Other types last Validity days from
            // the start.
            if (membershipType.AllSeasonValidity)
            {
                // Picks the season that contains the membership start.
                Season season = _seasonRepository.Get().Where(s => s.Start <= membership.Start && s.End >= membership.Start).FirstOrDefault();
                if (season == null)
                    return "Uživateli nelze nastavit členství, protože v tuto dobu není otevřená sezóna";
                membership.End = season.End;
            }
            else
            {
                // A start plus a Validity of 30 gives an end 30 days later, at the same time of
                // day.
                DateTime end = membership.Start.AddDays(membershipType.Validity);
                membership.End = end;
            }

            //Collision with users membership
            Membership CollisionMembership = _membershipRepository.Get().Where(m => m.ClientID == membership.ClientID &&
                         membership.Start <= m.End && membership.End >= m.Start).FirstOrDefault();

            // A new membership is rejected when its time from start to end overlaps that of one the
            // same user already holds. Both ends count as inside.
            if (CollisionMembership != null)
                return "Uživateli nelze nastavit členství, protože již má nastavéné členství na tuto dobu";

            // Save failures become a message instead of an exception, so the caller must check the
            // returned string.
            try
            {
                _membershipRepository.Insert(membership);
                _membershipRepository.Save();
            }
            catch (Exception)
            {
                return "Členství se nepodařilo vložit do DB. Zkuste to prosím znovu";
            }

            return "Ok";
        }

        /// <summary>
        /// Method that creates new membership type in a database
        /// </summary>
        /// <param name="type">Membership type to create</param>
        /// <returns>Returns string that represents erorr message or Ok if everything is ok</returns>
        public string CreateType(MembershipType type)
        {
            // The && binds tighter than ||. A type counts as a duplicate if its name matches, or
            // if price, validity and the season flag all match.
            MembershipType membershipType = _membershipTypeRepository.Get().Where(m => m.Name == type.Name ||
               m.Price == type.Price && m.Validity == type.Validity && m.AllSeasonValidity == type.AllSeasonValidity).FirstOrDefault();

            if (membershipType != null)
                return MembershipErrors.DuplicateType(type.Name);

            try
            {
                _membershipTypeRepository.Insert(type);
                _membershipTypeRepository.Save();
            }
            catch (Exception)
            {
                return "Nově vytvořený typ členství se nepodařilo vložit do DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }
        /// <summary>
        /// Deletes membership from database
        /// </summary>
        /// <param name="id">Membership ID to delete</param>
        public void Delete(string id)
        {
            // The change is written immediately, with no check that the ID exists.
            _membershipRepository.Delete(id);
            _membershipRepository.Save();
        }
        /// <summary>
        /// Deletes user´s memberships from database
        /// </summary>
        /// <param name="id">User ID</param>
        public void DeleteClientMemeberships(string id)
        {
            // All deletes are queued first and written in a single Save.
            IEnumerable<Membership> userMemberships = GetClientMemeberships(id);
            foreach (var m in userMemberships)
            {
                _membershipRepository.Delete(m.ID.ToString());
            }
            _membershipRepository.Save();
        }
        /// <summary>
        /// Deletes membership type from database
        /// </summary>
        /// <param name="id">Membership type ID to delete</param>
        public void DeleteType(string id)
        {
            _membershipTypeRepository.Delete(id);
            _membershipTypeRepository.Save();
        }
        /// <summary>
        /// Method that edits membership in a database
        /// </summary>
        /// <param name="membership">Membership to edit</param>
        /// <returns>Returns string that represents erorr message or Ok if everything is ok</returns>
        public async Task<string> Edit(Membership membership)
        {
            // Memberships of Admin users cannot be edited. The caller gets the user-not-found
            // message in that case.
            if (await _userManager.IsInRoleAsync(membership.Client, "Admin"))
                return MembershipErrors.ClientNotFound(membership.ClientID);

            // An ID that is not stored is not updated, yet the method still returns "Ok".
            if (_membershipRepository.GetByID(membership.ID.ToString()) != null)
            {
                // Same rule as Create: a start on today's date gives Active, and any other date
                // gives Waiting. Only the calendar date is compared.
                if (membership.Start.ToShortDateString() != DateTime.Now.ToShortDateString())
                    membership.State = Membership.MembershipState.Waiting;
                else
                    membership.State = Membership.MembershipState.Active;
                MembershipType membershipType = _membershipTypeRepository.GetByID(membership.MembershipTypeID.ToString());
                if (membershipType.AllSeasonValidity)
                {
                    // As in Create, the season here is the one that contains the membership
                    // start.
                    Season season = _seasonRepository.Get().Where(s => s.Start <= membership.Start && s.End >= membership.Start).FirstOrDefault();
                    if (season == null)
                        return "Uživateli nelze nastavit členství, protože v tuto dobu není otevřená sezóna";
                    membership.End = season.End;
                }
                else
                {
                    DateTime end = membership.Start.AddDays(membershipType.Validity);

                    membership.End = end;
                }

                //Collision with users membership
                Membership CollisionMembership = _membershipRepository.Get().Where(m => m.ClientID == membership.ClientID &&
                             membership.Start <= m.End && membership.End >= m.Start && m.ID != membership.ID).FirstOrDefault();

                if (CollisionMembership != null)
                    return "Uživateli nelze nastavit členství, protože již má nastavéné členství na tuto dobu";
                try
                {
                    _membershipRepository.Update(membership);
                    _membershipRepository.Save();
                }
                catch (Exception)
                {

                    return "Členství se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";
                }
                return "Ok";
            }

            return "Ok";
        }
        /// <summary>
        /// Method that edits membership type in a database
        /// </summary>
        /// <param name="type">Membership type to edit</param>
        /// <returns>Returns string that represents erorr message or Ok if everything is ok</returns>
        public string EditType(MembershipType type)
        {
            // When editing, a type is a duplicate only if name, price, validity and the season
            // flag all match another type. This is stricter than the check in CreateType.
            MembershipType membershipType = _membershipTypeRepository.Get().Where(m => m.Name == type.Name &&
                        m.Price == type.Price && m.ID != type.ID && m.Validity == type.Validity && m.AllSeasonValidity == type.AllSeasonValidity).FirstOrDefault();
            if (membershipType != null)
                return MembershipErrors.DuplicateType(type.Name);

            try
            {
                _membershipTypeRepository.Update(type);
                _membershipTypeRepository.Save();
            }
            catch (Exception)
            {
                return "Typ členství se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }
        /// <summary>
        /// Gets all memberships from database
        /// </summary>
        /// <returns>Returns memberships</returns>
        public IEnumerable<Membership> GetAll()
        {
            return _membershipRepository.Get();
        }
        /// <summary>
        /// Gets all membership types from database
        /// </summary>
        /// <returns>Returns memberships types</returns>
        public IEnumerable<MembershipType> GetAllTypes()
        {
            return _membershipTypeRepository.Get();
        }
        /// <summary>
        /// Gets membership from database by id
        /// </summary>
        /// <param name="id">Membership ID to find in DB</param>
        /// <returns>Returns membership</returns>
        public Membership GetByID(string id)
        {
            return _membershipRepository.GetByID(id);
        }
        /// <summary>
        /// Gets user´s memberships from database
        /// </summary>
        /// <param name="id">User ID</param>
        /// <returns>Returns user;s memberships</returns>
        public IEnumerable<Membership> GetClientMemeberships(string id)
        {
            // Filters by user ID only, so memberships of every state and date are returned.
            return _membershipRepository.Get().Where(m => m.ClientID == id);
        }
        /// <summary>
        /// Gets membership type from database by id
        /// </summary>
        /// <param name="id">Membership type ID to find in DB</param>
        /// <returns>Returns membership type</returns>
        public MembershipType GetTypeByID(string id)
        {
            return _membershipTypeRepository.GetByID(id);
        }
    }
}
