/*
 * Stores User entities in the Clients set of a DatabaseContext. Here the key is a string compared
 * directly, with no parsing, so any ID string is accepted and an unknown one simply matches
 * nothing. Insert, Update and Delete stage changes, Save commits them, and Dispose disposes the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class UserRepository: IRepository<User>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public UserRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // Matches the string key as given; a null or unknown ID finds no client and nothing is
            // removed.
            var client = context.Clients
                .Where(c => c.Id == id)
                .FirstOrDefault();
            if (client != null)
            {
                context.Clients.Remove(client);
            }
        }

        public IEnumerable<User> Get()
        {
            // ToList loads every client at once, returning an empty list when there are none.
            return context.Clients.ToList();
        }

        public User GetByID(string id)
        {
            return context.Clients
                .Where(c => c.Id == id)
                .FirstOrDefault();
        }

        public void Insert(User entity)
        {
            context.Clients.Add(entity);
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Update(User entity)
        {
            // Marks the user fully modified, attaching it if untracked, so Save writes every
            // column.
            context.Entry(entity).State = EntityState.Modified;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // The context is disposed only on the explicit Dispose path and only once,
                    // since the flag blocks repeats.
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
