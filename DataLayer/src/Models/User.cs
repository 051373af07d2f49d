using Microsoft.AspNetCore.Identity;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DataLayer.Models
{
    /// <summary>
    /// A club member or staff account, stored in the Clients table.
    /// </summary>
    public class User : IdentityUser
    {
        [Required, MaxLength(30)]
        public string FirstName { get; set; }
        [Required, MaxLength(30)]
        public string LastName { get; set; }
        /// <summary>
        /// Set while the account still has a password that someone else chose for it.
        /// </summary>
        public bool DefaultPassword { get; set; }
        public ICollection<Application> Applications { get; set; }
        public ICollection<Membership> Memberships { get; set; }
        public ICollection<Reservation> Reservations { get; set; }
    }
}
