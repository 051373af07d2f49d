using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TelviRo.Business.Entities
{
    /// <summary>
    /// Wrapper for ObservableCollection of HeroTavern, containing several convenience methods
    /// for getting heroes by specific criteria
    /// </summary>
    public class HeroesCollection
    {
        /// <summary>
        /// Created once and never replaced, so bindings to Heroes keep seeing later additions and
        /// removals.
        /// </summary>
        private ObservableCollection<HeroTavern> _heroes = new ObservableCollection<HeroTavern>();

        /// <summary>
        /// Wrapped ObservableCollection of HeroTavern
        /// </summary>
        public ObservableCollection<HeroTavern> Heroes
        {
            get { return _heroes; }
        }

        /// <summary>
        /// Each read builds a new deferred query, so enumerating it reflects the collection's
        /// contents at that moment.
        /// </summary>
        public IEnumerable<HeroTavern> SentinelHeroes
        {
            get { return GetSentinelHeroes(); }
        }

        public IEnumerable<HeroTavern> ScourgeHeroes
        {
            get { return GetScourgeHeroes(); }
        }

        public IEnumerable<HeroTavern> NeutralHeroes
        {
            get { return GetNeutralHeroes(); }
        }

        /// <summary>
        /// Deferred: the filter runs on every enumeration, not when called. Changing Heroes while
        /// enumerating the result throws. With no matching heroes the sequence is empty.
        /// </summary>
        public IEnumerable<HeroTavern> GetHeroesBySide(Side side)
        {
            return _heroes.Where(h => h.Side == side);
        }

        /// <summary>
        /// Get all heroes on Sentinel side
        /// </summary>
        /// <returns>Deferred execution IEnumerable of HeroTavern</returns>
        private IEnumerable<HeroTavern> GetSentinelHeroes()
        {
            return GetHeroesBySide(Side.Sentinel);
        }

        /// <summary>
        /// Get all heroes on Scourge side
        /// </summary>
        /// <returns>Deferred execution IEnumerable of HeroTavern</returns>
        private IEnumerable<HeroTavern> GetScourgeHeroes()
        {
            return GetHeroesBySide(Side.Scourge);
        }

        /// <summary>
        /// Get all heroes on Neutral side
        /// </summary>
        /// <returns>Deferred execution IEnumerable of HeroTavern</returns>
        private IEnumerable<HeroTavern> GetNeutralHeroes()
        {
            return GetHeroesBySide(Side.Neutral);
        }
    }
}
