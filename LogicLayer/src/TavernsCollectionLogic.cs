/*
 * Saves and loads the taverns collection, using a new TavernsCollectionDAL for each call and
 * recording failures in the shared Error and Result. Load returns an empty collection instead of
 * null.
 */
using BusinessLayer;
using DataAccessLayer;

namespace LogicLayer
{
    public class TavernsCollectionLogic:AbstractLogic
    {
        public static bool Save(TavernsCollection taverns)
        {
            TavernsCollectionDAL tavernsCollectionDAL = new TavernsCollectionDAL();
            tavernsCollectionDAL.Save(taverns);
            CheckResult(tavernsCollectionDAL);
            return tavernsCollectionDAL.Result;
        }

        public static TavernsCollection Load()
        {
            TavernsCollectionDAL tavernsCollectionDAL = new TavernsCollectionDAL();
            TavernsCollection itemsColl = tavernsCollectionDAL.Load();
            CheckResult(tavernsCollectionDAL);

            // A null load, whether it comes from a failure or from missing data, yields an empty
            // TavernsCollection. Error tells which case occurred.
            if (itemsColl == null)
                itemsColl = new TavernsCollection();

            return itemsColl;
        }
    }
}
