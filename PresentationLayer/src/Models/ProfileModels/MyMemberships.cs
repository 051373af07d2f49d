/*
 * Pairs a single current membership with a sequence of past memberships for display.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.ProfileModels
{
    public class MyMemberships
    {
        public Membership CurrentMembership { get; set; }
        public IEnumerable<Membership> PastMemberships { get; set; }
    }
}
