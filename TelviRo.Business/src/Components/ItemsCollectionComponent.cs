/*
 * Loads and saves the single ItemsCollection through ItemsCollectionDataAccess, running each data
 * call inside the business-logic exception policy; every call creates its own data-access object.
 */
using System;
using TelviRo.Business.Entities;
using TelviRo.Data;
using System.Xml.Serialization;
using ValtaTro.Utilities.Extensions;
using TelviRo.Business.Components.Exceptions;

namespace TelviRo.Business.Components
{
    public static class ItemsCollectionComponent
    {
        public static void Save(ItemsCollection itemsColl)
        {
            AbstractDataAccess<ItemsCollection> itemsCollectionDAL = new ItemsCollectionDataAccess();
            HandleExceptions.BusinessLogicPolicy(() =>
            {
                itemsCollectionDAL.Save(itemsColl);
            });
        }

        public static ItemsCollection Load()
        {
            AbstractDataAccess<ItemsCollection> itemsCollectionDAL = new ItemsCollectionDataAccess();
            ItemsCollection itemsCollection = null;
            HandleExceptions.BusinessLogicPolicy(() =>
            {
                itemsCollection = itemsCollectionDAL.Load();
            });
            // Callers always get a collection: if the load leaves it null, an empty one is
            // returned instead.
            if (itemsCollection == null)
                itemsCollection = new ItemsCollection();

            // Items come back ordered by Name ascending, so lists built from them are
            // alphabetical.
            itemsCollection.Items.Sort(i => i.Name, System.ComponentModel.ListSortDirection.Ascending);
            return itemsCollection;
        }
    }
}
