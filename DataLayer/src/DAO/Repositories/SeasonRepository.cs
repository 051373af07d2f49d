/*
 * Exposes the Seasons set of a DatabaseContext. Unlike the other repositories, Get returns the set
 * itself without loading it, and the ID is parsed inside the query predicate. Write methods stage
 * changes in the tracker until Save calls SaveChanges. Dispose disposes the context.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;

namespace DataLayer.DAO.Repositories
{
    public class SeasonRepository : IRepository<Season>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public SeasonRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // Int32.Parse sits in the predicate, so a non-numeric ID throws while the query is
            // being run.
            var season = context.Seasons
                .Where(s => s.ID == Int32.Parse(id))
                .FirstOrDefault();

            if (season != null)
            {
                // Removing through the context rather than the set still marks the season as
                // Deleted.
                context.Remove(season);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    context.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        
        public IEnumerable<Season> Get()
        {
            // Returns the DbSet uncopied, so the query runs each time the caller enumerates it,
            // and the context must still be open then.
            return context.Seasons;
        }

        public Season GetByID(string id)
        {
            // FirstOrDefault gives null when no season has this ID.
            return context.Seasons.Where(s => s.ID == Int32.Parse(id)).FirstOrDefault();
        }

        public void Insert(Season entity)
        {
            context.Seasons.Add(entity);
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Update(Season entity)
        {
            // Flags every property as modified, so Save rewrites the whole row.
            context.Entry(entity).State = EntityState.Modified;
        }
    }
}
