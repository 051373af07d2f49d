using System;
using System.ComponentModel.DataAnnotations;

namespace DataLayer.Models
{
    public class News
    {
        public int ID { get; set; }
        [Required, MaxLength(30)]
        public string Title { get; set; }
        /// <summary>
        /// Text holds at most 256 characters, so longer news must be shortened before it is saved.
        /// </summary>
        [Required, MaxLength(256)]
        public string Text { get; set; }
        [Required, MaxLength(30)]
        public string Author { get; set; }
        public DateTime DateOfPublish { get; set; }
    }
}
