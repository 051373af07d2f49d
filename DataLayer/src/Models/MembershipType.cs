using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DataLayer.Models
{
    /// <summary>
    /// A kind of membership: its price and how many days it lasts, or the whole season.
    /// </summary>
    public class MembershipType
    {
        public int ID { get; set; }
        [Required, MaxLength(30), Column("Type")]
        public string Name { get; set; }
        public int Price { get; set; }
        public int Validity { get; set; }
        public bool AllSeasonValidity { get; set; }
        public ICollection<Membership> Memberships { get; set; }
    }
}
