using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLayer.Implementations
{
    /// <summary>
    /// Reservations of the three courts. A reservation must lie inside a season, must not start in
    /// the past and must not overlap another reservation of the same court. A long-term
    /// reservation is a master (LongTermReservationID 0) repeated every week on the same court
    /// until the end of its season; each repeat holds the master's ID. Write methods return "Ok"
    /// or a Czech error message.
    /// </summary>
    public class ReservationManagement : IReservationManagement
    {
        private readonly IRepository<Reservation> _reservationRepository;
        private readonly IRepository<Season> _seasonRepository;

        public ReservationManagement(IRepository<Reservation> reservationRepository, IRepository<Season> seasonRepository)
        {
            _reservationRepository = reservationRepository;
            _seasonRepository = seasonRepository;
        }

        public string Create(Reservation entity)
        {
            string error = CheckReservation(entity);
            if (error != "Ok")
                return error;

            List<Reservation> repeats = new List<Reservation>();
            if (entity.LongTerm)
            {
                Season season = GetSeason(entity);
                for (int week = 1; entity.End.AddDays(7 * week).Date <= season.End.Date; week++)
                {
                    Reservation repeat = new Reservation
                    {
                        ClientID = entity.ClientID,
                        Court = entity.Court,
                        Start = entity.Start.AddDays(7 * week),
                        End = entity.End.AddDays(7 * week),
                        Info = entity.Info,
                        LongTerm = true
                    };
                    if (Collides(repeat))
                        return "Opakovanou rezervaci nelze vytvořit, protože kurt je " + repeat.Start.ToString("d. M. yyyy H:mm") + " již rezervován";
                    repeats.Add(repeat);
                }
            }

            entity.LongTermReservationID = 0;
            try
            {
                _reservationRepository.Insert(entity);
                _reservationRepository.Save();
                // The repeats point at the master, so they are stored once the master has its ID.
                foreach (var repeat in repeats)
                {
                    repeat.LongTermReservationID = entity.ID;
                    _reservationRepository.Insert(repeat);
                }
                _reservationRepository.Save();
            }
            catch (Exception)
            {
                return "Rezervaci se nepodařilo uložit do DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }

        /// <summary>
        /// Changes this one reservation; the other reservations of a long-term series stay.
        /// </summary>
        public string Edit(Reservation entity)
        {
            string error = CheckReservation(entity);
            if (error != "Ok")
                return error;

            try
            {
                _reservationRepository.Update(entity);
                _reservationRepository.Save();
            }
            catch (Exception)
            {
                return "Rezervaci se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }

        public IEnumerable<Reservation> GetAll()
        {
            return _reservationRepository.Get();
        }

        public Reservation GetByID(string id)
        {
            return _reservationRepository.GetByID(id);
        }

        public void Delete(string id)
        {
            _reservationRepository.Delete(id);
            _reservationRepository.Save();
        }

        /// <summary>
        /// Takes the ID of the master or of any repeat and removes the whole series.
        /// </summary>
        public void RemoveLongTermReservation(string id)
        {
            Reservation reservation = _reservationRepository.GetByID(id);
            if (reservation == null)
                return;
            int masterID = reservation.LongTermReservationID == 0 ? reservation.ID : reservation.LongTermReservationID;
            foreach (var r in _reservationRepository.Get().Where(r => r.ID == masterID || r.LongTerm && r.LongTermReservationID == masterID))
            {
                _reservationRepository.Delete(r.ID.ToString());
            }
            _reservationRepository.Save();
        }

        public void RemoveClientReservations(string id)
        {
            foreach (var r in GetClientReservations(id))
            {
                _reservationRepository.Delete(r.ID.ToString());
            }
            _reservationRepository.Save();
        }

        public IEnumerable<Reservation> GetClientReservations(string id)
        {
            return _reservationRepository.Get().Where(r => r.ClientID == id);
        }

        /// <summary>
        /// The client's reservations that have not started yet and start within six days from
        /// today, the same window as the client's applications of the week.
        /// </summary>
        public IEnumerable<Reservation> GetClientReservationsByWeek(string id)
        {
            DateTime lastDayOfWeek = DateTime.Today.AddDays(6);
            return GetClientReservations(id).Where(r => r.Start > DateTime.Now && r.Start.Date <= lastDayOfWeek);
        }

        private string CheckReservation(Reservation reservation)
        {
            if (reservation.Start >= reservation.End)
                return "Čas konce rezervace musí být větší než je čas začátku rezervace";
            if (reservation.Start < DateTime.Now)
                return "Rezervaci nelze vytvořit v minulosti";
            if (GetSeason(reservation) == null)
                return "Rezervaci nelze vytvořit, protože v tuto dobu není otevřená sezóna";
            if (Collides(reservation))
                return "Kurt " + reservation.Court + " je v tuto dobu již rezervován";
            return "Ok";
        }

        private Season GetSeason(Reservation reservation)
        {
            return _seasonRepository.Get().Where(s => s.Start.Date <= reservation.Start.Date && s.End.Date >= reservation.End.Date).FirstOrDefault();
        }

        private bool Collides(Reservation reservation)
        {
            return _reservationRepository.Get().Any(r => r.ID != reservation.ID && r.Court == reservation.Court && r.Start < reservation.End && reservation.Start < r.End);
        }
    }
}
