using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace TelviRo.Business.Entities
{
	public class ItemBuild : AbstractBuild<ItemHero>
	{
		/// <summary>
		/// Получает коллекцию предметов в текущем билде
		/// </summary>
		public ObservableCollection<ItemHero> Items
		{
			// Exposes the base class's collection field directly, so edits here change the build.
			get { return this.collection; }
		}		
	}
}
