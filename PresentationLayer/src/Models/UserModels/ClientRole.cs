/*
 * Couples a user and a client ID with a role name and a sequence of Identity roles.
 */
using DataLayer.Models;
using Microsoft.AspNetCore.Identity;
using System.Collections.Generic;

namespace PresentationLayer.Models.UserModels
{
    public class ClientRole
    {
        public User Client { get; set; }
        public string ClientID { get; set; }
        public string RoleName { get; set; }
        public IEnumerable<IdentityRole> Roles { get; set; }
    }
}
