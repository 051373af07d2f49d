/*
 * Adds MembershipID and a User to the fields and validators inherited from CreateMembership.
 */
using DataLayer.Models;

namespace PresentationLayer.Models.MembershipModels
{
    public class EditMembership : CreateMembership
    {
        public int MembershipID { get; set; }
        public User Client { get; set; }

    }
}
