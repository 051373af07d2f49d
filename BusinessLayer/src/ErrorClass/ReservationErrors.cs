namespace BusinessLayer.ErrorClass
{
    public static class ReservationErrors
    {
        public static string NotFound(string id)
        {
            // A null id is joined into the text as an empty string.
            return "Rezervace s ID: " + id + " nebyla v databázi nalezena";
        }
    }
}
