/*
 * Handles Membership rows through a DatabaseContext. Each lookup parses the string ID to an int
 * and queries by it; the write methods mark entities as Added, Modified or Deleted in the change
 * tracker. Those changes reach the database only when Save calls SaveChanges. Disposing the
 * repository disposes its context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class MembershipRepository : IRepository<Membership>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public MembershipRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // A null or non-numeric ID makes Int32.Parse throw, so Delete never reaches the query
            // in that case.
            int idToRemove = Int32.Parse(id);
            var mem = context.Memberships
                .Where(m => m.ID == idToRemove)
                .FirstOrDefault();
            // Missing rows are skipped quietly; removal takes effect only at the next Save.
            if (mem != null)
            {
                context.Memberships.Remove(mem);
            }
        }

        public IEnumerable<Membership> Get()
        {
            // ToList runs the query at once and returns every membership; an empty table yields an
            // empty list, not null.
            return context.Memberships.ToList();
        }

        public Membership GetByID(string id)
        {
            int idToGet = Int32.Parse(id);
            return context.Memberships
                .Where(m => m.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(Membership entity)
        {
            context.Memberships.Add(entity);
        }

        public void Update(Membership entity)
        {
            // Marks every property as changed, attaching the entity first if it is untracked, so
            // Save updates the whole row.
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
