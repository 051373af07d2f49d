using BusinessLayer.Interfaces;
using DataLayer.DAO;
using DataLayer.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLayer.Implementations
{
    /// <summary>
    /// Service for news items. Write methods return "Ok" or a Czech error message.
    /// </summary>
    public class NewsManagement : IManagment<News>
    {
        private readonly IRepository<News> _newsRepository;

        public NewsManagement(IRepository<News> newsRepository)
        {
            _newsRepository = newsRepository;
        }

        /// <summary>
        /// Adds new news to the database
        /// </summary>
        /// <param name="entity">News to be created in the DB</param>
        /// <returns>String that determines if news create succesfully </returns>
        public string Create(News entity)
        {
            // An item whose title and text both match an existing one is refused with the same
            // message as a failed save.
            News news = _newsRepository.Get().Where(n => n.Title == entity.Title && n.Text == entity.Text).FirstOrDefault();

            if (news != null)
                return "Akutalitu se nepodařilo uložit do DB. Zkuste to prosím znovu";

            try
            {
                _newsRepository.Insert(entity);
                _newsRepository.Save();
            }
            catch (Exception)
            {
                return "Akutalitu se nepodařilo uložit do DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }
        /// <summary>
        /// Method that edits news
        /// </summary>
        /// <param name="entity">News to edit</param>
        /// <returns>String that determines if news was edited succesfully </returns>
        public string Edit(News entity)
        {
            // Leaves out the item itself, so saving it unchanged is not treated as a duplicate.
            News news = _newsRepository.Get().Where(n => n.Title == entity.Title && n.Text == entity.Text && n.ID != entity.ID).FirstOrDefault();

            if (news != null)
                return "Akutalitu se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";

            // Database errors are swallowed and turned into the returned message.
            try
            {
                _newsRepository.Update(entity);
                _newsRepository.Save();
            }
            catch (Exception)
            {

                return "Akutalitu se nepodařilo aktualizovat v DB. Zkuste to prosím znovu";
            }
            return "Ok";
        }
        /// <summary>
        /// Gets all news from database
        /// </summary>
        /// <returns>Returns all news</returns>
        public IEnumerable<News> GetAll()
        {
            return _newsRepository.Get();
        }
        /// <summary>
        /// Gets news from database by id
        /// </summary>
        /// <param name="id">News ID to find in DB</param>
        /// <returns>Returns news</returns>
        public News GetByID(string id)
        {
            return _newsRepository.GetByID(id);
        }
        /// <summary>
        /// Deletes news from database
        /// </summary>
        /// <param name="id">News ID to delete</param>
        public void Delete(string id)
        {
            // The delete is written immediately.
            _newsRepository.Delete(id);
            _newsRepository.Save();
        }
    }
}
