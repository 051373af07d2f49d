/*
 * Edit form for a news item: an ID plus a required title and text, each at least two characters
 * long.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.NewsModels
{
    public class EditNews
    {
        public int ID { get; set; }
        [Required(ErrorMessage = "Titulek aktuality je povinný")]
        [MinLength(2, ErrorMessage = "Titulek musí být alespoň dva znaky dlouhý")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉ]{1}[\\S]{1,}$", ErrorMessage = "Zadaný titulek nesplňuje požadovaný formát")]
        public string Title { get; set; }

        [Required(ErrorMessage = "Text aktuality je povinný")]
        [MinLength(2, ErrorMessage = "Text musí být alespoň dva znaky dlouhý")]
        public string Text { get; set; }
    }
}
