using System;

namespace BusinessLayer.ErrorClass
{
    /// <summary>
    /// Czech messages for failed event applications.
    /// </summary>
    public static class ApplicationErrors
    {
        public static string EventNotFound(string id)
        {
            return "Událost s ID: " + id + " nebyla v databázi nalezena";
        }
        public static string EndOfApplication(DateTime end, string phone)
        {
            // Day and month have no leading zeros, and hours use a 24-hour clock. The colon is the
            // culture's time separator, not a fixed character.
            return "Přihlašování na událost skončilo " + end.ToString("d. M. yyyy H:mm") + ". Pro přihlášení kontaktujte organizátora na telefonu " + phone;
        }
        public static string UserNotFound(string id)
        {
            return "Uživatel s ID: " + id + " nebyl v databázi nalezen";
        }
        public static string UserSigned(string firstName, string lastName)
        {
            return "Uživatel " + firstName + " " + lastName + " je na tuto událost již přihlášen";
        }
    }
}
