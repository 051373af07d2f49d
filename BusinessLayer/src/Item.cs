/*
 * A priced item whose total cost adds its own cost, its recipe cost and the total costs of the
 * component items it is built from, so prices reach through every level of components. Setting
 * Cost or RecipeCost also raises TotalCost, and so does adding or removing a component, which
 * keeps bound totals current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace BusinessLayer
{
	[Serializable]
	public class Item : AbstractItem
	{
		private string _url;
		private string _vendor;
		private int _position;
		private int _cost;
		private int _recipceCost;
		private ObservableCollection<ItemHero> _createdWithItems = new ObservableCollection<ItemHero>();

		public override string Name
		{
			get
			{
				return _itemName;
			}
			set
			{
				_itemName = value;
				
				NotifyPropertyChanged("Name");
				NotifyPropertyChanged("ImagePath");
			}
		}

		public override int TotalCost
		{
			get
			{
				return GetTotalCost();
			}
		}

		public override int Cost
		{
			get
			{
				return _cost;
			}
			set
			{
				_cost = value;

				NotifyPropertyChanged("Cost");
				NotifyPropertyChanged("TotalCost");
			}
		}

		public override int RecipeCost
		{
			get
			{
				return _recipceCost;
			}
			set
			{
				_recipceCost = value;

				NotifyPropertyChanged("RecipeCost");
				NotifyPropertyChanged("TotalCost");
			}
		}
		
		public string Vendor
		{
			get
			{
				return _vendor;
			}
			set
			{
				_vendor = value;

				NotifyPropertyChanged("Vendor");
			}
		}
		
		public override string Url
		{
			get
			{
				return _url;
			}
			set
			{
				_url = value;

				NotifyPropertyChanged("Url");
			}
		}

		/// <summary>
		/// Unlike the other setters, Position raises no change notification.
		/// </summary>
		public int Position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}

		public ObservableCollection<ItemHero> CreatedWithItems
		{
			get
			{
				return _createdWithItems;
			}
		}

		public Item()
		{
			_recipeCostSpecified = true;
			_costSpecified = true;
			_urlSpecified = true;

			_createdWithItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_createdWithItems_CollectionChanged);
		}
		
		private int GetTotalCost()
		{
			// Example: cost 100 and recipe cost 200, with two components whose TotalCost are 500
			// and 300, give 1100; each component's TotalCost is its own looked-up item's total.
			int total = _cost + _recipceCost;

			foreach (ItemHero item in _createdWithItems)
			{
				total += item.TotalCost;
			}

			return total;
		}

		private void _createdWithItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// Only Add and Remove raise TotalCost; Replace, Move and Reset do not.
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
			{
				NotifyPropertyChanged("TotalCost");
			}
		}
	}
}
