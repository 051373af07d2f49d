/*
 * Reads and stages changes to MembershipType rows in a DatabaseContext. Queries parse the string
 * ID to an int before matching, and lookups return null on no match. Insert, Update and Delete
 * only change tracked state, so a Save call is needed afterward. The repository disposes the
 * context it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class MembershipTypeRepository : IRepository<MembershipType>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;
        public MembershipTypeRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // "3" parses to 3; an empty, null or non-numeric string throws instead of matching
            // nothing.
            int idToRemove = Int32.Parse(id);
            var app = context.MembershipTypes
                .Where(a => a.ID == idToRemove)
                .FirstOrDefault();
            // A type that does not exist leaves the context untouched.
            if (app != null)
            {
                context.MembershipTypes.Remove(app);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Runs once, as the disposed flag stops repeat calls from disposing the
                    // context again.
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

        public IEnumerable<MembershipType> Get()
        {
            // ToList loads every type into memory immediately, giving an empty list when the table
            // is empty.
            return context.MembershipTypes.ToList();
        }

        public MembershipType GetByID(string id)
        {
            int idToGet = Int32.Parse(id);
            // FirstOrDefault returns null when no type has this ID, so callers must check the
            // result.
            return context.MembershipTypes
                .Where(a => a.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(MembershipType entity)
        {
            context.MembershipTypes.Add(entity);
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Update(MembershipType entity)
        {
            // Setting the state to Modified flags all properties, so the next Save writes every
            // column.
            context.Entry(entity).State = EntityState.Modified;
        }
    }
}
