/*
 * An entry in a hero's item list that names an item and looks it up in an ItemsCollection. Cost,
 * recipe cost, total cost and URL are read through to the item found, and their setters do
 * nothing. The lookup reruns whenever Name or ItemsCollection is set. Clone copies the entry's own
 * fields and shares the same ItemsCollection.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace TelviRo.Business.Entities
{
	public class ItemHero : AbstractItem, ICloneable
	{
		private string _type;
		private string _comment;
		private Item _item;
		private ItemsCollection _itemsColl;
		private int _amount = 1;
		private bool _amountSpecified;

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
				return name;
			}
			set
			{
				name = value;

				SetUnderlyingItem();

				OnPropertyChanged("Name");
				OnPropertyChanged("ImagePath");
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

				OnPropertyChanged("Type");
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

				OnPropertyChanged("Comment");
			}
		}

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

		/// <summary>
		/// Until Name or ItemsCollection has been set, _item is null and these getters throw.
		/// </summary>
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
		
		/// <summary>
		/// How many of this item a recipe takes; written to XML only where AmountSpecified is set.
		/// </summary>
		public int Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				_amount = value;

				OnPropertyChanged("Amount");
			}
		}

		[XmlIgnore]
		public bool AmountSpecified
		{
			get
			{
				return _amountSpecified;
			}
			set
			{
				_amountSpecified = value;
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
			// Cost, RecipeCost and Url come from the looked-up item, so these flags keep them out
			// of this entry's XML.
			recipeCostSpecified = false;
			costSpecified = false;
			urlSpecified = false;
		}
		
		private void SetUnderlyingItem()
		{
			try
			{
				// Single fails on no match, on several matches and on a null ItemsCollection; the
				// catch then uses a blank Item with costs of 0. Setting Name before
				// ItemsCollection, as Clone does, gets the blank Item first and then the real one.
				_item = _itemsColl.Items.Single(i => i.Name == name);
			}
			catch
			{
				_item = new Item();
			}

			OnPropertyChanged("Cost");
			OnPropertyChanged("TotalCost");
			OnPropertyChanged("RecipeCost");
		}

		public ItemHero Clone()
		{
			return new ItemHero() { Name = this.name, Type = _type, Comment = _comment, Amount = _amount, AmountSpecified = _amountSpecified, ItemsCollection = _itemsColl };
		}

		object ICloneable.Clone()
		{
			return Clone();
		}
	}
}
