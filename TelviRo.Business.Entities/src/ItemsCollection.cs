/*
 * Wraps one observable list of items; its setter replaces the list without raising any change
 * notification.
 */
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.Business.Entities
{
	public class ItemsCollection
	{
		private ObservableCollection<Item> itemsColl = new ObservableCollection<Item>();

		public ObservableCollection<Item> Items
		{
			get { return itemsColl; }
			set { itemsColl = value; }
		}			
	}
}
