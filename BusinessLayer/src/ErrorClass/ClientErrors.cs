namespace BusinessLayer.ErrorClass
{
    public static class ClientErrors
    {
        public static string ClientNotFound(string id)
        {
            // Same wording as MembershipErrors.ClientNotFound.
            return "Klient s ID: " + id + " nebyl v databázi nalezen";
        }
    }
}
