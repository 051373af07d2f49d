/*
 * Stores the taverns and derives views from them: each side's taverns sorted by Position, and a
 * list of name-only tavern heroes. The views are XmlIgnore, which leaves them out of XML
 * serialization.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace BusinessLayer
{
	public class TavernsCollection
	{
		private ObservableCollection<Tavern> _taverns = new ObservableCollection<Tavern>();

		public ObservableCollection<Tavern> Taverns
		{
			get
			{
				return _taverns;
			}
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
			get
			{
				return GetSentinelTaverns();
			}
		}

		[XmlIgnore]
		public IEnumerable<Tavern> ScourgeTaverns
		{
			get
			{
				return GetScourgeTaverns();
			}
		}

		/// <summary>
		/// Filtering and sorting run again on each enumeration; orderby is stable, so taverns with
		/// equal Position keep their list order.
		/// </summary>
		public IEnumerable<Tavern> GetTavernsBySide(Side side)
		{
			return from t in _taverns
				   where t.Side == side 
				   orderby t.Position
				   select t;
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
			// A fresh collection on every read, holding new objects that copy only the name, so
			// editing it changes no tavern.
			ObservableCollection<TavernHero> taverns = new ObservableCollection<TavernHero>();

			foreach (Tavern tavern in _taverns)
			{
				taverns.Add(new TavernHero{ Name = tavern.Name });
			}

			return taverns;
		}
	}
}
