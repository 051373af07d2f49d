using System;
using System.Linq;
using System.Xml.Serialization;

namespace BusinessLayer
{
	/// <summary>
	/// An item inside a hero build. It refers to a catalog Item by name and reads its url and costs
	/// from that item.
	/// </summary>
	public class ItemHero : AbstractItem
	{
		private string _type;
		private string _comment;
		private Item _item;
		private ItemsCollection _itemsColl;

		[XmlIgnore]
		public Item Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
			}
		}
		
		public override string Name
		{
			get
			{
				return _itemName;
			}
			set
			{
				_itemName = value;

				SetUnderlyingItem();

				NotifyPropertyChanged("Name");
				NotifyPropertyChanged("ImagePath");
			}
		}

		public string Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;

				NotifyPropertyChanged("Type");
			}
		}

		public string Comment
		{
			get
			{
				return _comment;
			}
			set
			{
				_comment = value;

				NotifyPropertyChanged("Comment");
			}
		}

		/// <summary>
		/// Url, cost and recipe setters ignore their value, because these come from the catalog
		/// item.
		/// </summary>
		public override string Url
		{
			get
			{
				return _item.Url;
			}
			set
			{

			}
		}

		public override int TotalCost
		{
			get
			{
				return _item.TotalCost;
			}
		}

		public override int Cost
		{
			get
			{
				return _item.Cost;
			}
			set
			{
				
			}
		}

		public override int RecipeCost
		{
			get
			{
				return _item.RecipeCost;
			}
			set
			{

			}
		}
		
		[XmlIgnore]
		public ItemsCollection ItemsCollection
		{
			get
			{
				return _itemsColl;
			}
			set
			{
				_itemsColl = value;

				SetUnderlyingItem();
			}
		}

		public ItemHero()
		{
			// Costs and url are left out of XML, since they are looked up again from the catalog.
			_recipeCostSpecified = false;
			_costSpecified = false;
			_urlSpecified = false;
		}
		
		/// <summary>
		/// Runs when either Name or ItemsCollection is set, so the order in which they are set does
		/// not matter.
		/// </summary>
		private void SetUnderlyingItem()
		{
			try
			{
				_item = _itemsColl.Items.Single(i => i.Name == _itemName);
			}
			catch
			{
				// No collection, no match or a duplicate name gives a blank Item with zero costs.
				_item = new Item();
			}

			NotifyPropertyChanged("Cost");
			NotifyPropertyChanged("TotalCost");
			NotifyPropertyChanged("RecipeCost");
		}
	}
}
