/*
 * Models a game item whose TotalCost is its own cost plus recipe cost, plus the TotalCost of each
 * component in CreatedWithItems, plus the first entry of AdditionalItems times
 * AdditionalItemsAmount. Both collections are watched, and any setter that affects the sum raises
 * TotalCost so bindings recompute it. Components pass their own TotalCost changes up through
 * Item_PropertyChanged, so nested recipes refresh level by level. The ItemsCollection reference
 * and the AmountSpecified flag are pushed down to entries when they are assigned or added.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.Business.Entities
{
	/// <summary>
	/// Описываем сущность предмета игры Dota
	/// </summary>
	public class Item : AbstractItem, ICloneable
	{
		/// <summary>
		/// Указывает, задана ли замена этого предмета
		/// </summary>
		private Boolean replacementSpecified;
		
		/// <summary>
		/// Указывает, задано ли свойство AdditionalItemsAmount
		/// </summary>
		private Boolean additionalItemsAmountSpecified;

		/// <summary>
		/// Определяет, задано ли свойство AdditionalItems
		/// </summary>
		private Boolean additionalItemsSpecified;

		private String url;
		private String vendor;
		private Int32 position;
		private Int32 cost;
		private Int32 recipceCost;

		/// <summary>
		/// Multiplies only the first additional item in GetTotalCost; it starts at 0, and the
		/// setter rejects values below 1, so once set it cannot go back to 0.
		/// </summary>
		private Int32 additionalItemsAmount;
		private ObservableCollection<ItemHero> createdWithItems = new ObservableCollection<ItemHero>();
		private ObservableCollection<ItemHero> additionalItems = new ObservableCollection<ItemHero>();

		private ItemsCollection itemsCollection;

		#region Additional properties
		/// <summary>
		/// Название предмета
		/// </summary>
		public override string Name
		{
			get { return this.name; }
			set
			{
				// Raises ImagePath as well, so bindings to it refresh when the name changes.
				this.name = value;
				OnPropertyChanged("Name");
				OnPropertyChanged("ImagePath");
			}
		}

		/// <summary>
		/// Получает полную стоиомость предмета
		/// </summary>
		public override Int32 TotalCost
		{
			get { return GetTotalCost(); }
		}

		public override Int32 Cost
		{
			get { return this.cost; }
			set
			{
				this.cost = value;
				OnPropertyChanged("Cost");
				OnPropertyChanged("TotalCost");
			}
		}

		public override Int32 RecipeCost
		{
			get { return this.recipceCost; }
			set
			{
				this.recipceCost = value;
				OnPropertyChanged("RecipeCost");
				OnPropertyChanged("TotalCost");
			}
		}

		/// <summary>
		/// Получает или задает продавца предмета
		/// </summary>
		public String Vendor
		{
			get { return this.vendor; }
			set
			{
				this.vendor = value;
				OnPropertyChanged("Vendor");
			}
		}

		/// <summary>
		/// Получает или задает URL с картинкой
		/// </summary>
		public override String Url
		{
			get { return this.url; }
			set 
			{
				this.url = value;
				OnPropertyChanged("Url");
			}
		}

		/// <summary>
		/// Получает или задает позицию предмета
		/// </summary>
		public Int32 Position
		{
			get { return this.position; }
			// Raises no change notification.
			set { this.position = value; }
		}

		[XmlIgnore]
		public Boolean ReplacementSpecified
		{
			get { return this.replacementSpecified; }
		}

		/// <summary>
		/// Получает или задает предметы, из которых создан текущий
		/// </summary>
		public ObservableCollection<ItemHero> CreatedWithItems
		{
			get { return createdWithItems; }
			set
			{
				if (createdWithItems != null)
				{
					createdWithItems.CollectionChanged -= createdWithItems_CollectionChanged;
				}
				createdWithItems = value;
				// Entries already in the assigned collection raise no Add event, so they get no
				// itemsCollection, AmountSpecified or TotalCost subscription here.
				if (createdWithItems != null)
				{
					createdWithItems.CollectionChanged +=
						new NotifyCollectionChangedEventHandler(createdWithItems_CollectionChanged);
				}
				OnPropertyChanged("TotalCost");
			}
		}

		/// <summary>
		/// Если Item используется для предметов, требующих несколько объектов,
		/// например, breath, то у них есть дополнительные параметры
		/// Additional.Amount; Additional.Amount.Specified
		/// Additional; Additional.Specified
		/// </summary>
		public Int32 AdditionalItemsAmount
		{
			get { return this.additionalItemsAmount; }
			set
			{
				// Values below 1 are ignored; setting 0 keeps the previous amount.
				if (value >= 1)
				{
					this.additionalItemsAmount = value;
					OnPropertyChanged("AdditionalItemsAmount");
					OnPropertyChanged("TotalCost");
				}
			}
		}

		[XmlIgnore]
		public Boolean AdditionalItemsAmountSpecified
		{
			get { return additionalItemsAmountSpecified; }
		}

		public ObservableCollection<ItemHero> AdditionalItems
		{
			get { return this.additionalItems; }
			set
			{
				if (this.additionalItems != null)
				{
					this.additionalItems.CollectionChanged -= additionalItems_CollectionChanged;
				}
				this.additionalItems = value;
				if (this.additionalItems != null)
				{
					this.additionalItems.CollectionChanged +=
						new NotifyCollectionChangedEventHandler(additionalItems_CollectionChanged);
					// Both flags follow whether the new list has entries, and the existing entries
					// get AmountSpecified here, which CreatedWithItems does not do.
					additionalItemsSpecified = this.additionalItems.Count > 0;
					additionalItemsAmountSpecified = this.additionalItems.Count > 0;
					foreach (var item in this.additionalItems)
					{
						item.AmountSpecified = true;
					}
				}
				OnPropertyChanged("TotalCost");
			}
		}

		[XmlIgnore]
		public Boolean AdditionalItemsSpecified
		{
			get { return additionalItemsSpecified; }
		}

		[XmlIgnore]
		public ItemsCollection ItemsCollection
		{
			get
			{
				return this.itemsCollection;
			}
			set
			{			
				this.itemsCollection = value;
				
				// Reaches only the current entries of both lists; later additions to
				// CreatedWithItems get it from the Add handler, but later additional items do not.
				foreach (var item in this.createdWithItems)
				{
					item.ItemsCollection = this.itemsCollection;
				}
				
				foreach (var item in this.additionalItems)
				{
					item.ItemsCollection = this.itemsCollection;
				}
			}
		}
		
		#endregion

		public Item()
		{
			// The inherited flags for cost, recipe cost and url start true, while the replacement
			// and additional-item flags start false.
			recipeCostSpecified = true;
			costSpecified = true;
			urlSpecified = true;
			replacementSpecified = false;
			additionalItemsSpecified = false;
			additionalItemsAmountSpecified = false;

			createdWithItems.CollectionChanged +=
				new NotifyCollectionChangedEventHandler(createdWithItems_CollectionChanged);
			additionalItems.CollectionChanged += 
				new NotifyCollectionChangedEventHandler(additionalItems_CollectionChanged);
		}

		private Int32 GetTotalCost()
		{
			// Example: cost 100, recipe 50, components of 200 and 300, first additional item 25
			// with amount 3 gives 100+50+200+300+75 = 725.
			Int32 totalCost = cost + recipceCost;
			createdWithItems.ForEach(item => totalCost += item.TotalCost);

			if (additionalItems.Count > 0)
			{
				totalCost += additionalItems[0].TotalCost * additionalItemsAmount;
			}

			return totalCost;
		}		

		void createdWithItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				this.OnPropertyChanged("TotalCost");
				// ObservableCollection reports one item per Add, so NewStartingIndex locates the
				// new component.
				ItemHero temp = createdWithItems[e.NewStartingIndex];
				temp.ItemsCollection = this.itemsCollection;
				temp.AmountSpecified = true;
				temp.PropertyChanged +=
					new PropertyChangedEventHandler(Item_PropertyChanged);
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				OnPropertyChanged("TotalCost");
			}
		}

		void additionalItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				OnPropertyChanged("TotalCost");
				additionalItemsSpecified = true;
                additionalItemsAmountSpecified = true;
				additionalItems[e.NewStartingIndex].AmountSpecified = true;
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				OnPropertyChanged("TotalCost");
				// The flags switch off only when the list becomes empty.
				if (additionalItems.Count == 0)
				{
					additionalItemsSpecified = false;
					additionalItemsAmountSpecified = false;
				}
			}
		}

		void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "TotalCost")
			{
				this.OnPropertyChanged("TotalCost");
			}
		}

		#region IClonable

		public Item Clone()
		{
			// The new collections go through the setters, so they are hooked and their entries get
			// AmountSpecified; ItemsCollection is not copied.
			Item item = new Item()
			{
				AdditionalItems = new ObservableCollection<ItemHero>(additionalItems.Clone()),
				AdditionalItemsAmount = this.additionalItemsAmount,
				Cost = this.cost,
				CreatedWithItems = new ObservableCollection<ItemHero>(createdWithItems.Clone()),				
				Name = this.name,
				Position = this.position,
				RecipeCost = this.recipceCost,
				Url = this.url,
				Vendor = this.vendor
			};

			return item;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion
	}
}
