/*
 * Pairs an event and an ApplicationDetail with lists of clients and applications. It only carries
 * data, and none of its properties has validation attributes.
 */
using DataLayer.Models;
using PresentationLayer.Models.ApplicationModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.EventModels
{
    public class EventApplication
    {
        public Event Event { get; set; }
        public ApplicationDetail Application { get; set; }
        public IEnumerable<User> Clients { get; set; }
        public IEnumerable<Application> Applications { get; set; }
    }
}
