/*
 * Creates, edits and deletes events and keeps court reservations in step with them. On create or
 * edit, dates are checked with CheckDates and the event is saved. Each court whose flag in the
 * courts list is true then gets reservations covering the event, split by day into 8:00–20:00
 * blocks, with the event's own start and end at the edges. Create first removes any reservations
 * that start inside the event's time span, while Edit removes only the reservations already tied
 * to this event. Delete removes an event's reservations and applications before the event itself,
 * and results are reported as "Ok" or a Czech message.
 */
using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLayer.Implementations
{
    public class EventManagement : IEventManagement
    {
        private readonly IRepository<Event> _eventRepository;
        private readonly IRepository<Reservation> _reservationRepository;
        private readonly IRepository<Application> _applicationRepository;

        public EventManagement(IRepository<Event> eventRepository, IRepository<Reservation> reservationRepository, IRepository<Application> applicationRepository)
        {
            _eventRepository = eventRepository;
            _reservationRepository = reservationRepository;
            _applicationRepository = applicationRepository;
        }
        public string Create(Event entity, List<bool> courts)
        {
            // If the application deadline is missing, the message covers start and end only;
            // otherwise it also mentions the deadline.
            if (!CheckDates(entity))
            {
                if (!entity.EndOfApplications.HasValue) return "Zadané datumy jsou nevalidní. Zkontrolujte, že konec události je vyššího datumu než začátek události";
                return "Zadané datumy jsou nevalidní. Zkontrolujte, že konec události je větší než začátek události  a začátek událsoti je větší než je konec přihlašování.";
            }
            else
            {
                try
                {
                    _eventRepository.Insert(entity);
                    _eventRepository.Save();
                }
                catch (Exception)
                {
                    return "Vytvořenou událost se nepodařilo vložit do databáze. Zkuste to prosím znovu";
                }
                // The event is read back by name, start and end to get its stored ID, which each
                // new reservation references through EventID.
                Event ev = _eventRepository.Get().Where(e => e.Name == entity.Name && e.Start == entity.Start && e.End == entity.End).FirstOrDefault();

                // Any reservation starting in the half-open range [Start, End) is removed, so the
                // event clears the courts for its span. These deletions are committed by the
                // reservation Save below.
                IEnumerable<Reservation> reservations = _reservationRepository.Get().Where(r => r.Start >= entity.Start && r.Start < entity.End);
                foreach (var reservation in reservations)
                {
                    _reservationRepository.Delete(reservation.ID.ToString());
                }
                try
                {
                    // Index i in courts maps to court number i + 1, and a false entry leaves that
                    // court unreserved.
                    for (int i = 0; i < courts.Count(); i++)
                    {
                        if (courts[i])
                        {
                            DateTime tempTime = entity.Start;
                            Reservation reservationTemp;
                            // Each day before the end date gets a block ending at 20:00, and the
                            // next block starts at 8:00. For Start Monday 14:00 and End Wednesday
                            // 12:00, this yields Monday 14:00–20:00, Tuesday 8:00–20:00, then the
                            // closing block below for Wednesday 8:00–12:00. A one-day event skips
                            // the loop and gets one reservation from Start to End.
                            while (tempTime.Date < entity.End.Date)
                            {
                                reservationTemp = new Reservation
                                {
                                    Start = tempTime,
                                    End = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 20, 0, 0),
                                    Court = i + 1,
                                    LongTerm = false,
                                    EventID = ev.ID
                                };
                                _reservationRepository.Insert(reservationTemp);
                                tempTime = tempTime.AddDays(1);
                                tempTime = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 8, 0, 0);
                            }
                            Reservation reservation = new Reservation
                            {
                                Start = tempTime,
                                End = entity.End,
                                Court = i + 1,
                                LongTerm = false,
                                EventID = ev.ID
                            };
                            _reservationRepository.Insert(reservation);
                        }
                    }
                    // One Save commits all inserts. An exception at any point returns the court
                    // reservation message after the event itself has already been saved.
                    _reservationRepository.Save();
                }
                catch (Exception)
                {
                    return "Nepodařilo se rezervovat kurty pro danou událost.";
                }
                return "Ok";
            }
        }
        public string Edit(Event entity, List<bool> courts)
        {
            if (!CheckDates(entity))
            {
                if (!entity.EndOfApplications.HasValue) return "Zadané datumy jsou nevalidní. Zkontrolujte, že konec události je vyššího datumu než začátek události";
                return "Zadané datumy jsou nevalidní. Zkontrolujte, že konec události je větší než začátek události  a začátek událsoti je větší než je konec přihlašování.";
            }
            else
            {
                // Only reservations tied to this event's ID are removed and then rebuilt from the
                // courts list, so unticking a court drops its reservations. Unlike Create, other
                // reservations overlapping the span are not removed.
                IEnumerable<Reservation> reservations = _reservationRepository.Get().Where(r => r.EventID == entity.ID);
                foreach (var reservation in reservations)
                {
                    _reservationRepository.Delete(reservation.ID.ToString());
                }
                try
                {
                    // If updating the event fails, the method returns before the reservation loop
                    // and its Save run.
                    _eventRepository.Update(entity);
                    _eventRepository.Save();
                }
                catch (Exception)
                {
                    return "Událost se nepodařilo aktualizovat v databázi. Zkuste to prosím znovu";
                }

                try
                {
                    for (int i = 0; i < courts.Count(); i++)
                    {
                        if (courts[i])
                        {
                            DateTime tempTime = entity.Start;
                            Reservation reservationTemp;
                            while (tempTime.Date < entity.End.Date)
                            {
                                reservationTemp = new Reservation
                                {
                                    Start = tempTime,
                                    End = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 20, 0, 0),
                                    Court = i + 1,
                                    LongTerm = false,
                                    EventID = entity.ID
                                };
                                _reservationRepository.Insert(reservationTemp);
                                tempTime = tempTime.AddDays(1);
                                tempTime = new DateTime(tempTime.Year, tempTime.Month, tempTime.Day, 8, 0, 0);
                            }
                            Reservation reservation = new Reservation
                            {
                                Start = tempTime,
                                End = entity.End,
                                Court = i + 1,
                                LongTerm = false,
                                EventID = entity.ID
                            };
                            _reservationRepository.Insert(reservation);
                        }
                    }
                    _reservationRepository.Save();
                }
                catch (Exception)
                {
                    return "Nepodařilo se rezervovat kurty pro danou událost.";
                }
                return "Ok";
            }
        }
        public IEnumerable<Event> GetAll()
        {
            return _eventRepository.Get();
        }
        public Event GetByID(string id)
        {
            return _eventRepository.GetByID(id);
        }
        public void Delete(string id)
        {
            // Reservations and applications are removed and saved before the event row they point
            // to. The id must parse as an int, or int.Parse throws FormatException during the
            // filter.
            IEnumerable<Reservation> reservations = _reservationRepository.Get().Where(r => r.EventID == int.Parse(id));
            foreach (var reservation in reservations)
            {
                _reservationRepository.Delete(reservation.ID.ToString());
            }
            _reservationRepository.Save();

            IEnumerable<Application> applications = _applicationRepository.Get().Where(r => r.EventID == int.Parse(id));
            foreach (var application in applications)
            {
                _applicationRepository.Delete(application.ID.ToString());
            }
            _applicationRepository.Save();

            _eventRepository.Delete(id);
            _eventRepository.Save();
        }

        private bool CheckDates(Event ev)
        {
            if (!ev.EndOfApplications.HasValue)
            {
                // Without a deadline, only Start < End is required. With one, the deadline must
                // also be strictly before Start, so a deadline equal to Start fails.
                return ev.Start < ev.End;
            }
            return (ev.EndOfApplications.HasValue && ev.Start < ev.End && ev.EndOfApplications.GetValueOrDefault() < ev.Start);
        }
    }
}
