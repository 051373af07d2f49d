/*
 * Holds all taverns in one observable list and derives views from it on each read: per-side
 * sequences ordered by Position, and a fresh list of TavernHero copies carrying only the name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections;

namespace TelviRo.Business.Entities
{
	public class TavernsCollection
	{
		private ObservableCollection<Tavern> _taverns = new ObservableCollection<Tavern>();

		public ObservableCollection<Tavern> Taverns
		{
			get { return this._taverns; }
		}

		[XmlIgnore]
		public ObservableCollection<TavernHero> TavernsHero
		{
			get 
			{
				return GetTavernsHero();
			}
		}

		[XmlIgnore]
		public IEnumerable<Tavern> SentinelTaverns
		{
			get { return GetSentinelTaverns(); }
		}

		[XmlIgnore]
		public IEnumerable<Tavern> ScourgeTaverns
		{
			get { return GetScourgeTaverns(); }
		}

		public IEnumerable<Tavern> GetTavernsBySide(Side side)
		{
			// A deferred query, so it reflects taverns added after the call; taverns with equal
			// Position keep their list order because OrderBy is stable.
			return _taverns.Where(t => t.Side == side).OrderBy(t => t.Position);
		}

		private IEnumerable<Tavern> GetSentinelTaverns()
		{
			return GetTavernsBySide(Side.Sentinel);
		}

		private IEnumerable<Tavern> GetScourgeTaverns()
		{
			return GetTavernsBySide(Side.Scourge);
		}

		private ObservableCollection<TavernHero> GetTavernsHero()
		{
			// A new collection on every read, so edits to it never reach _taverns and each read
			// returns a different instance.
			ObservableCollection<TavernHero> collection = new ObservableCollection<TavernHero>();
			foreach (Tavern tavern in _taverns)
			{
				collection.Add(new TavernHero() { Name = tavern.Name });
			}

			return collection;
		}
	}
}
