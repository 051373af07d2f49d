namespace BusinessLayer.ErrorClass
{
    public static class SeasonErrors
    {
        public static string NotFound(string id)
        {
            // A null id is joined into the text as an empty string.
            return "Sezóna s ID: " + id + " nebyla v databázi nalezena";
        }
    }
}
