using DataLayer.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLayer.Interfaces
{
    /// <summary>
    /// Unlike IManagment, Create and EditAsync are asynchronous; the id parameters are passed as
    /// strings.
    /// </summary>
    public interface IApplicationManagement
    {
        Task<string> Create(Application application);
        Task<string> EditAsync(Application application);
        IEnumerable<Application> GetAll();
        Application GetByID(string id);
        IEnumerable<Application> GetClientApplications(string id);
        IEnumerable<Application> GetEventApplication(string id);
        void Delete(string id);
        void DeleteClientApplications(string id);
        IEnumerable<Application> GetClientApplicationsByWeek(string id);
        string CheckAtributtes(Application model);
    }
}
