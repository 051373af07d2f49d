/*
 * Saves and loads the heroes collection through HeroesCollectionDataAccess, routing failures
 * through the Business Logic Policy. Load never returns null: when nothing was loaded, or the
 * policy swallowed a failure, it returns an empty collection.
 */
using System;
using TelviRo.Business.Entities;
using TelviRo.Data;
using TelviRo.Business.Components.Exceptions;
using System.ComponentModel;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.Business.Components
{
    public static class HeroesCollectionComponent
    {
        public static void Save(HeroesCollection hColl)
        {
            AbstractDataAccess<HeroesCollection> heroesCollectionDAL = new HeroesCollectionDataAccess();
            // A failure the policy swallows leaves the save undone, with no signal to the caller.
            HandleExceptions.BusinessLogicPolicy(() => heroesCollectionDAL.Save(hColl));
        }

        public static HeroesCollection Load()
        {
            AbstractDataAccess<HeroesCollection> heroesCollectionDAL = new HeroesCollectionDataAccess();
            HeroesCollection heroesCollection = null;

            HandleExceptions.BusinessLogicPolicy(() => heroesCollection = heroesCollectionDAL.Load());

            // A fresh collection is substituted so the sort below and the callers can rely on a
            // non-null result.
            if (heroesCollection == null)
                heroesCollection = new HeroesCollection();

            // Sortieren nach Name
            heroesCollection.Heroes.Sort(hero => hero.Name, ListSortDirection.Ascending);

            return heroesCollection;
        }
    }
}
