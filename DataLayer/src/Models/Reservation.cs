using System;

namespace DataLayer.Models
{
    /// <summary>
    /// One booking of a court. A long-term reservation is a master (LongTerm, LongTermReservationID 0)
    /// with weekly repeats whose LongTermReservationID is the master's ID.
    /// </summary>
    public class Reservation
    {
        public int ID { get; set; }
        public string ClientID { get; set; }
        public User Client { get; set; }
        public int Court { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int? EventID { get; set; }
        public Event Event { get; set; }
        public string Info { get; set; }
        public bool LongTerm { get; set; }
        public int LongTermReservationID { get; set; }
    }
}
