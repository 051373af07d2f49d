/*
 * Manages Reservation rows through a DatabaseContext. Get and GetByID query directly, the latter
 * parsing its string ID to an int and returning null on no match. Insert, Update and Delete only
 * stage changes, which SaveChanges in Save writes together. Disposing the repository disposes the
 * context it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class ReservationRepository: IRepository<Reservation>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public ReservationRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Save()
        {
            // Commits every change staged in the shared context, not only reservations, since
            // SaveChanges covers the whole context.
            context.SaveChanges();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only an explicit Dispose call reaches here with true, and that path disposes the
                // context.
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

        public IEnumerable<Reservation> Get()
        {
            return context.Reservations.ToList();
        }

        public Reservation GetByID(string id)
        {
            // "5" parses to 5; a null or non-numeric ID throws before the query.
            int idToGet = Int32.Parse(id);
            return context.Reservations
                .Where(r => r.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(Reservation entity)
        {
            context.Reservations.Add(entity);
        }

        public void Delete(string id)
        {
            int idToRemove = Int32.Parse(id);
            var res = context.Reservations
                .Where(r => r.ID == idToRemove)
                .FirstOrDefault();
            // A reservation that is not found is skipped; a found one stays in the database until
            // Save.
            if (res != null)
            {
                context.Reservations.Remove(res);
            }
        }

        public void Update(Reservation entity)
        {
            // Marks the whole entity modified, attaching it first if the context is not tracking
            // it.
            context.Entry(entity).State = EntityState.Modified;
        }
    }
}
