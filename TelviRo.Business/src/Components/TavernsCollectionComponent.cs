/*
 * Loads and saves the TavernsCollection through TavernsCollectionDataAccess, wrapping each data
 * call in the business-logic exception policy; a fresh data-access object is made per call.
 */
using TelviRo.Business.Entities;
using TelviRo.Data;
using System.Xml.Serialization;
using TelviRo.Business.Components.Exceptions;

namespace TelviRo.Business.Components
{
    public static class TavernsCollectionComponent
    {
        public static void Save(TavernsCollection taverns)
        {
            AbstractDataAccess<TavernsCollection> tavernsCollectionDAL = new TavernsCollectionDataAccess();
            HandleExceptions.BusinessLogicPolicy(() =>
            {
                tavernsCollectionDAL.Save(taverns);
            });
        }

        public static TavernsCollection Load()
        {
            AbstractDataAccess<TavernsCollection> tavernsCollectionDAL = new TavernsCollectionDataAccess();
            TavernsCollection tavernsCollection = null;
            HandleExceptions.BusinessLogicPolicy(() =>
            {
                tavernsCollection = tavernsCollectionDAL.Load();
            });
            // A null result becomes an empty collection, so callers never receive null; unlike the
            // items loader, no sorting is applied.
            if (tavernsCollection == null)
                tavernsCollection = new TavernsCollection();
           
            return tavernsCollection;
        }
    }
}
