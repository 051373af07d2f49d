/*
 * Splits events into two sequences, PastEvents and FutureEvents, and has no logic of its own.
 */
using DataLayer.Models;
using System.Collections.Generic;

namespace PresentationLayer.Models.EventModels
{
    public class EventsModel
    {
        public IEnumerable<Event> PastEvents { get; set; }

        public IEnumerable<Event> FutureEvents { get; set; }
    }
}
