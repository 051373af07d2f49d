using DataLayer.Models;
using System.Collections.Generic;

namespace BusinessLayer.Interfaces
{
    /// <summary>
    /// courts[i] tells whether the event books court i + 1.
    /// </summary>
    public interface IEventManagement
    {
        string Create(Event entity, List<bool> courts);
        string Edit(Event entity, List<bool> courts);
        IEnumerable<Event> GetAll();
        Event GetByID(string id);
        void Delete(string id);
    }
}
