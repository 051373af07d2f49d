using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLayer.Implementations
{
    /// <summary>
    /// Seasons open the courts: outside every season the courts are closed. Write methods return
    /// "Ok" or a Czech error message.
    /// </summary>
    public class SeasonManagement : IManagment<Season>
    {
        private readonly IRepository<Season> _seasonRepository;

        public SeasonManagement(IRepository<Season> seasonRepository)
        {
            _seasonRepository = seasonRepository;
        }

        public string Create(Season entity)
        {
            // Two seasons may not share a day, so each date belongs to at most one season.
            if (Overlaps(entity))
                return "Sezónu nelze vytvořit, protože se překrývá s jinou sezónou";

            try
            {
                _seasonRepository.Insert(entity);
                _seasonRepository.Save();
            }
            catch (Exception)
            {
                return "Sezónu se nepodařilo uložit do DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }

        public string Edit(Season entity)
        {
            // Overlaps skips the season's own ID, so moving it within its old range passes.
            if (Overlaps(entity))
                return "Sezónu nelze upravit, protože se překrývá s jinou sezónou";

            try
            {
                _seasonRepository.Update(entity);
                _seasonRepository.Save();
            }
            catch (Exception)
            {
                return "Sezónu se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }

        public IEnumerable<Season> GetAll()
        {
            return _seasonRepository.Get();
        }

        public Season GetByID(string id)
        {
            return _seasonRepository.GetByID(id);
        }

        public void Delete(string id)
        {
            // Reservations made within the season are not checked or removed here.
            _seasonRepository.Delete(id);
            _seasonRepository.Save();
        }

        private bool Overlaps(Season season)
        {
            // Days are inclusive: a season ending on the day another starts overlaps it. Example:
            // days 1–10 and 10–20 overlap; 1–10 and 11–20 do not.
            return _seasonRepository.Get().Any(s => s.ID != season.ID && s.Start.Date <= season.End.Date && season.Start.Date <= s.End.Date);
        }
    }
}
