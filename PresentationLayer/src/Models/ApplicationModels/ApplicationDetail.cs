namespace PresentationLayer.Models.ApplicationModels
{
    /// <summary>
    /// One application to an event, as a form posts it: a signed-in member (ClientID), or another
    /// person by name and phone (AnotherUser).
    /// </summary>
    public class ApplicationDetail
    {
        public int EventID { get; set; }
        public string ClientID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public bool AnotherUser { get; set; }
    }
}
