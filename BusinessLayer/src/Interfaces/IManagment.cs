using System.Collections.Generic;

namespace BusinessLayer.Interfaces
{
    /// <summary>
    /// Basic operations of a service; Create and Edit return "Ok" or a Czech message for the user.
    /// </summary>
    public interface IManagment<T> where T : class
    {
        string Create(T entity);
        string Edit(T entity);
        IEnumerable<T> GetAll();
        T GetByID(string id);
        void Delete(string id);
    }
}
