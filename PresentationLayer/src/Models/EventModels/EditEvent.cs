/*
 * Reuses every CreateEvent field and validator and adds an integer EventID.
 */
namespace PresentationLayer.Models.EventModels
{
    public class EditEvent : CreateEvent
    {
        public int EventID { get; set; }
    }
}
