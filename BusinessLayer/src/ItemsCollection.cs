/*
 * A holder for a list of items that can be swapped whole; ItemHero looks item names up in its
 * Items.
 */
using System.Collections.ObjectModel;

namespace BusinessLayer
{
	public class ItemsCollection
	{
		private ObservableCollection<Item> _itemsColl = new ObservableCollection<Item>();

		public ObservableCollection<Item> Items
		{
			get
			{
				return _itemsColl;
			}
			set
			{
				_itemsColl = value;
			}
		}
	}
}
