/*
 * Form data for a membership: the lists of types and clients plus the chosen TypeID, ClientID and
 * Start. Start is checked by the membership ValidatorForStart, not the event validator of the same
 * name.
 */
using DataLayer.Models;
using PresentationLayer.Validators.MembershipValidators;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.MembershipModels
{
    public class CreateMembership
    {
        public IEnumerable<MembershipType> Types { get; set; }
        public IEnumerable<User> Clients { get; set; }

        [ValidatorForStart]
        public DateTime Start { get; set; }
        /// <summary>
        /// Has no Required attribute, so an unbound value stays 0.
        /// </summary>
        public int TypeID { get; set; }

        [Required(ErrorMessage = "Je nutné vybrat klienta")]
        public string ClientID { get; set; }

    }
}
