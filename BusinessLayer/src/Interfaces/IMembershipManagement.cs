using DataLayer.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLayer.Interfaces
{
    /// <summary>
    /// Memberships and their types in one service; membership Create and Edit are asynchronous,
    /// type operations are not.
    /// </summary>
    public interface IMembershipManagement
    {
        Task<string> Create(Membership membership);
        string CreateType(MembershipType type);
        void Delete(string id);
        void DeleteClientMemeberships(string id);
        void DeleteType(string id);
        Task<string> Edit(Membership membership);
        string EditType(MembershipType type);
        IEnumerable<Membership> GetAll();
        IEnumerable<MembershipType> GetAllTypes();
        Membership GetByID(string id);
        IEnumerable<Membership> GetClientMemeberships(string id);
        MembershipType GetTypeByID(string id);
    }
}
