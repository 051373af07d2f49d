/*
 * Carries an error message together with a view name, a controller name and an ID.
 */
namespace PresentationLayer.Models
{
    public class Error
    {
        public string Message { get; set; }
        public string ViewName { get; set; }
        public string ControllerName { get; set; }
        public string ID { get; set; }
    }
}
