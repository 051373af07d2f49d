/*
 * Generic contract for repositories: read all, find by string ID, stage inserts, updates and
 * deletes, then persist them with Save.
 */
using System;
using System.Collections.Generic;

namespace DataLayer.DAO
{
    public interface IRepository<T> : IDisposable where T:class
    {
        IEnumerable<T> Get();
        T GetByID(string id);
        void Insert(T entity);
        void Delete(string id);
        void Update(T entity);
        void Save();
    }
}
