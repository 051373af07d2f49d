using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DataLayer.Models
{
    /// <summary>
    /// A club event; the courts it books are reservations that point back at it.
    /// </summary>
    public class Event
    {
        /// <summary>
        /// This is stored as tinyint by numeric value (Tournament 0, Training 1, Other 2).
        /// Reordering or inserting members changes the meaning of existing rows.
        /// </summary>
        public enum EventType : byte
        {
            Tournament,
            Training,
            Other
        }

        public int ID { get; set; }
        [Required, MaxLength(30)]
        public string Name { get; set; }
        public EventType Type { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public DateTime? EndOfApplications { get; set; }
        public string Description { get; set; }
        [Required, MaxLength(70)]
        public string OrganizerName { get; set; }
        [Required, MaxLength(20)]
        public string OrganizerPhone { get; set; }
        [Required, MaxLength(50)]
        public string Venue { get; set; }
        public string EntryFee { get; set; }
        public ICollection<Application> Applications { get; set; }
        /// <summary>
        /// These reservations point back through a nullable EventID with no cascade, so an event
        /// cannot be deleted while any remain.
        /// </summary>
        public ICollection<Reservation> Courts { get; set; }
    }
}
