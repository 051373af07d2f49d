/*
 * Gives access to the Events set of a DatabaseContext. Get loads every event without its courts,
 * while GetByID eager-loads the Courts navigation for the single event it returns. Insert, Update
 * and Delete only stage changes, and Save sends them all in one SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class EventRepository : IRepository<Event>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public EventRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public IEnumerable<Event> Get()
        {
            return context.Events.ToList();
        }

        public Event GetByID(string id)
        {
            int idToGet = Int32.Parse(id);
            return context.Events
                .Include(e => e.Courts)
                .Where(e => e.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(Event entity)
        {
            context.Events.Add(entity);
        }

        public void Delete(string id)
        {
            // The string ID must parse as an int, e.g. "7" gives 7; a null or non-numeric value
            // throws here.
            int idToRemove = Int32.Parse(id);
            var ev = context.Events
                .Where(e => e.ID == idToRemove)
                .FirstOrDefault();

            // FirstOrDefault yields null when no event has this ID, and then nothing is staged.
            if (ev != null)
            {
                context.Events.Remove(ev);
            }
        }

        public void Update(Event entity)
        {
            context.Entry(entity).State = EntityState.Modified;
        }

        public void Save()
        {
            context.SaveChanges();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Disposing the repository disposes the injected context too, so nothing else
                    // should use that context afterward.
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
    }
}
