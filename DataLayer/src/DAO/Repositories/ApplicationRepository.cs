/*
 * Wraps the Applications set of a DatabaseContext. Reads go straight to the database, while
 * Insert, Update and Delete only stage changes in the context's change tracker. Nothing is written
 * until Save calls SaveChanges, so callers stage their edits first and save last. Dispose also
 * disposes the context given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class ApplicationRepository: IRepository<Application>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public ApplicationRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // Int32.Parse throws on a null, non-numeric or out-of-range ID: "12" becomes 12, while
            // "abc" throws before any query runs.
            int idToRemove = Int32.Parse(id);
            var app = context.Applications
                .Where(a => a.ID == idToRemove)
                .FirstOrDefault();
            // An unknown ID is ignored without error; a found row is only marked Deleted until
            // Save runs.
            if (app != null)
            {
                context.Applications.Remove(app);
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

        public IEnumerable<Application> Get()
        {
            return context.Applications.ToList();
        }

        public Application GetByID(string id)
        {
            int idToGet = Int32.Parse(id);
            return context.Applications
                .Where(a => a.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(Application entity)
        {
            context.Applications.Add(entity);
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Update(Application entity)
        {
            // Attaches the entity if the context is not tracking it and marks every property
            // modified, so Save writes all of its columns.
            context.Entry(entity).State = EntityState.Modified;
        }
    }
}
