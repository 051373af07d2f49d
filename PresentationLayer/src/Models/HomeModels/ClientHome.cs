/*
 * Bundles a User with sequences of reservations and applications; it holds data only, with no
 * rules.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.HomeModels
{
    public class ClientHome
    {
        public IEnumerable<Reservation> Reservations { get; set; }
        public User Client { get; set; }
        public IEnumerable<Application> Applications { get; set; }
    }
}
