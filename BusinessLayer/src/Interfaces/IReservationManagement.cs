using DataLayer.Models;
using System.Collections.Generic;

namespace BusinessLayer.Interfaces
{
    public interface IReservationManagement : IManagment<Reservation>
    {
        /// <summary>
        /// Removes a long-term reservation's master with all its repeats.
        /// </summary>
        void RemoveLongTermReservation(string id);
        void RemoveClientReservations(string id);
        IEnumerable<Reservation> GetClientReservations(string id);
        IEnumerable<Reservation> GetClientReservationsByWeek(string id);
    }
}
