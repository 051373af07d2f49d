using System.ComponentModel.DataAnnotations;

namespace DataLayer.Models
{
    /// <summary>
    /// A sign-up to an event, by a member (ClientID set) or by a guest (ClientID null).
    /// </summary>
    public class Application
    {
        public int ID { get; set; }
        public string ClientID { get; set; }
        public User Client { get; set; }
        public int EventID { get; set; }
        public Event Event { get; set; }
        [Required, MaxLength(30)]
        public string FirstName { get; set; }
        [Required, MaxLength(30)]
        public string LastName { get; set; }
        [Required, MaxLength(20)]
        public string Phone { get; set; }
    }
}
