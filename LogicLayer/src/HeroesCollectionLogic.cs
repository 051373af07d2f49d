/*
 * Saves and loads the heroes collection, using a new HeroesCollectionDAL for each call and
 * recording failures in the shared Error and Result. Load returns an empty collection instead of
 * null.
 */
using BusinessLayer;
using DataAccessLayer;

namespace LogicLayer
{
    public class HeroesCollectionLogic : AbstractLogic
    {
        public static bool Save(HeroesCollection hColl)
        {
            HeroesCollectionDAL heroesCollectionDAL = new HeroesCollectionDAL();
            heroesCollectionDAL.Save(hColl);
            CheckResult(heroesCollectionDAL);
            return heroesCollectionDAL.Result;
        }

        public static HeroesCollection Load()
        {
            HeroesCollectionDAL heroesCollectionDal = new HeroesCollectionDAL();
            HeroesCollection hColl = heroesCollectionDal.Load();
            CheckResult(heroesCollectionDal);

            // A null result, whether it comes from a failure or from missing data, becomes an
            // empty collection. Error carries the reason when the load failed.
            if(hColl == null)
                hColl = new HeroesCollection();

            return hColl;
        }
    }
}
