/*
 * Exposes item names as a plain string list, loaded once from ItemsCollectionComponent and rebuilt
 * whenever items are added or removed, with the option of leaving one item's name out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviRo.Business.Entities;
using System.Collections.Specialized;
using ValtaTro.Utilities.Helpers;

namespace TelviRo.Business.Components
{
    public class ItemsList : List<string>
    {
        private Item itemToExclude;
        private ItemsCollection itemsCollection;

        public ItemsList()
        {
            // In a designer nothing is loaded and the list stays empty.
            if (!DesignerPropertiesHelper.IsInDesignMode())
            {
                itemsCollection = ItemsCollectionComponent.Load();
                itemsCollection.Items.CollectionChanged += Items_CollectionChanged;
                PopulateList();
            }
        }

        public void Refresh()
        {
            PopulateList();
        }

        public void ExcludeItemFromList(Item item)
        {
            this.itemToExclude = item;
            PopulateList();
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace, Move and Reset changes do not rebuild the list; Refresh does that on
            // demand.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
                PopulateList();
        }

        private void PopulateList()
        {
            this.Clear();
            Func<Item, bool> selectCondition;
            // Matching is by Name, so every item sharing the excluded name is dropped, e.g. A, B,
            // C excluding B gives A, C; passing null restores the full list.
            if (itemToExclude != null)
                selectCondition = i => i.Name != itemToExclude.Name;
            else
                selectCondition = i => true;
            var itemNames = itemsCollection.Items.Where(selectCondition).Select(i => i.Name);
            this.AddRange(itemNames);
        }
    }
}
