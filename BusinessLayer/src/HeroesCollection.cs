/*
 * Keeps the list of tavern heroes and gives views of it by side. The side queries are deferred
 * LINQ, so each enumeration re-reads the current list in its own order and sees later additions
 * and side changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Linq;

namespace BusinessLayer
{
	public class HeroesCollection
	{
		private ObservableCollection<HeroTavern> _heroes = new ObservableCollection<HeroTavern>();

		public ObservableCollection<HeroTavern> Heroes
		{
			get
			{
				return _heroes;
			}
		}

		public IEnumerable<HeroTavern> SentinelHeroes
		{
			get
			{
				return GetSentinelHeroes();
			}
		}

		public IEnumerable<HeroTavern> ScourgeHeroes
		{
			get
			{
				return GetScourgeHeroes();
			}
		}

		public IEnumerable<HeroTavern> GetHeroesBySide(Side side)
		{
			return from h in _heroes
				   where h.Side == side
				   select h;
		}

		private IEnumerable<HeroTavern> GetSentinelHeroes()
		{
			return GetHeroesBySide(Side.Sentinel);
		}

		private IEnumerable<HeroTavern> GetScourgeHeroes()
		{
			return GetHeroesBySide(Side.Scourge);
		}
	} 
}
