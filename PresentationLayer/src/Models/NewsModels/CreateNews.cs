/*
 * Form model for a news item whose title and text are checked by data annotations before use.
 */
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.NewsModels
{
    public class CreateNews
    {
        /// <summary>
        /// The title must be one capital letter from the listed set followed by lowercase letters
        /// or spaces, so "Turnaj v sobotu" passes and "Turnaj 2" fails on the digit.
        /// </summary>
        [Required(ErrorMessage = "Titulek aktuality je povinný")]
        [MinLength(2, ErrorMessage = "Titulek musí být alespoň dva znaky dlouhý")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉ]{1}[a-zěščřžýáíéúů\\s]{1,}$", ErrorMessage = "Zadaný titulek nesplňuje požadovaný formát")]
        public string Title { get; set; }
        [Required(ErrorMessage = "Text aktuality je povinný")]
        [MinLength(2, ErrorMessage = "Text musí být alespoň dva znaky dlouhý")]
        public string Text { get; set; }
    }
}
