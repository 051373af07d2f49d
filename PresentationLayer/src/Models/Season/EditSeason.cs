/*
 * Adds an ID to CreateSeason; the season start validator still applies because it casts to
 * CreateSeason.
 */
namespace PresentationLayer.Models.Season
{
    public class EditSeason : CreateSeason
    {
        public int ID { get; set; }
    }
}
