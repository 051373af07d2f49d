namespace BusinessLayer.ErrorClass
{
    public static class NewsErrors
    {
        public static string NotFound(string id)
        {
            // A null id is joined into the text as an empty string.
            return "Aktualita s ID: " + id + " nebyla v databázi nalezena";
        }
    }
}
