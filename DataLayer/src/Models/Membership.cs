using System;
using System.ComponentModel.DataAnnotations;

namespace DataLayer.Models
{
    /// <summary>
    /// A member's paid membership of one type for a span of days.
    /// </summary>
    public class Membership
    {
        public enum MembershipState
        {
            Waiting,
            Active,
            Expired
        }

        public int ID { get; set; }
        [Required]
        public string ClientID { get; set; }
        public User Client { get; set; }
        public int MembershipTypeID { get; set; }
        public MembershipType Type { get; set; }
        public int Price { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public MembershipState State { get; set; }
    }
}
