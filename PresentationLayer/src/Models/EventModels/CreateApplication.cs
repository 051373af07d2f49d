/*
 * Combines lists of applications and clients, an event and its EventID, a client, and free-text
 * name and phone fields with an AnotherUser flag; none of them has validation attributes.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.EventModels
{
    public class CreateApplication
    {
        public IEnumerable<Application> Applications { get; set; }
        public IEnumerable<User> Clients { get; set; }
        public Event Event { get; set; }
        public int EventID { get; set; }
        public User Client { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public bool AnotherUser { get; set; }
    }
}
