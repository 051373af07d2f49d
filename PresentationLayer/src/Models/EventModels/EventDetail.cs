/*
 * Carries an event, an ApplicationDetail and a ClientSigned flag; no validation rules apply.
 */
using DataLayer.Models;
using PresentationLayer.Models.ApplicationModels;
namespace PresentationLayer.Models.EventModels
{
    public class EventDetail
    {
        public Event Event { get; set; }
        public ApplicationDetail Application { get; set; }
        public bool ClientSigned { get; set; }
    }
}
