namespace BusinessLayer.ErrorClass
{
    /// <summary>
    /// Czech messages for memberships and their types.
    /// </summary>
    public static class MembershipErrors
    {
        public static string DuplicateType(string name)
        {
            // CreateType passes the new type's name even when the clash was on price, validity and
            // season flag.
            return "Typ členství " + name + " nebo typ se stejnou cenou a platností již existuje";
        }
        public static string ClientNotFound(string id)
        {
            return "Klient s ID: " + id + " nebyl v databázi nalezen";
        }
        public static string TypeNotFound(string id)
        {
            return "Typ členství s ID: " + id + " nebyl v databázi nalezen";
        }
        public static string MembershipNotFound(string id)
        {
            return "Členství s ID: " + id + " nebylo v databázi nalezeno";
        }
    }
}
