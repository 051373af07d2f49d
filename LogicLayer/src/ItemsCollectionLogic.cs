/*
 * Saves and loads the items collection, using a new ItemsCollectionDAL for each call and recording
 * failures in the shared Error and Result. Load returns an empty collection instead of null.
 */
using BusinessLayer;
using DataAccessLayer;

namespace LogicLayer
{
    public class ItemsCollectionLogic : AbstractLogic
    {
        public static bool Save(ItemsCollection itemsColl)
        {
            ItemsCollectionDAL itemsCollectionDAL = new ItemsCollectionDAL();
            itemsCollectionDAL.Save(itemsColl);
            CheckResult(itemsCollectionDAL);
            return itemsCollectionDAL.Result;
        }

        public static ItemsCollection Load()
        {
            ItemsCollectionDAL itemsCollectionDAL = new ItemsCollectionDAL();
            ItemsCollection itemsColl = itemsCollectionDAL.Load();
            CheckResult(itemsCollectionDAL);

            // A null result becomes an empty ItemsCollection, so callers such as ItemsList can
            // iterate Items without a null check.
            if (itemsColl == null)
                itemsColl = new ItemsCollection();

            return itemsColl;
        }
    }
}
