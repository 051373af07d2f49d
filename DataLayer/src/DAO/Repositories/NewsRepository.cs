/*
 * Stores and loads News items through a DatabaseContext. Lookups convert the string ID to an int
 * and query by it, returning null when nothing matches. Insert, Update and Delete stage changes in
 * the context, and only Save commits them with SaveChanges. Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer.DAO.Repositories
{
    public class NewsRepository : IRepository<News>
    {
        private readonly DatabaseContext context;
        private bool disposed = false;

        public NewsRepository(DatabaseContext context)
        {
            this.context = context;
        }

        public void Delete(string id)
        {
            // Int32.Parse throws for null, non-numeric or too-large IDs, e.g. "99999999999"
            // overflows an int.
            int idToRemove = Int32.Parse(id);
            var news = context.News
                .Where(n => n.ID == idToRemove)
                .FirstOrDefault();

            // Deleting an unknown ID does nothing and raises no error.
            if (news != null)
            {
                context.News.Remove(news);
            }
        }

        public IEnumerable<News> Get()
        {
            // Materializes all news items now, so later changes to the context do not alter the
            // returned list.
            return context.News.ToList();
        }

        public News GetByID(string id)
        {
            int idToGet = Int32.Parse(id);
            return context.News
                .Where(n => n.ID == idToGet)
                .FirstOrDefault();
        }

        public void Insert(News entity)
        {
            context.News.Add(entity);
        }

        public void Save()
        {
            context.SaveChanges();
        }

        public void Update(News entity)
        {
            // Attaches the item if needed and flags every property changed; the write happens at
            // Save.
            context.Entry(entity).State = EntityState.Modified;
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
