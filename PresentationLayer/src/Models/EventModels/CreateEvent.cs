/*
 * Input for creating an event. It holds text fields with format rules, start and end times plus an
 * optional application deadline checked by custom validators, and three court flags.
 */
using PresentationLayer.Validators.EventValidators;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.EventModels
{
    /// <summary>
    /// An attribute on the class receives the whole CreateEvent object, so its check has every
    /// property, including the court flags, available at once.
    /// </summary>
    [ValidatorForCourts]
    public class CreateEvent
    {
        [Required(ErrorMessage = "Název je povinný")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉ]{1}[a-zěščřžýáíé0-9]{1,}[0-9\\sA-ZĚŠČŘŽÝÁÍÉa-zěščřžýáíé]{0,}$", ErrorMessage = "Zadaný název nesplňuje požadovaný formát")]
        public string Name { get; set; }
        [Required]
        public string Type { get; set; }

        [DataType(DataType.DateTime)]
        [Required(ErrorMessage = "Čas začátku události je povinný")]
        [ValidatorForStart]
        public DateTime Start { get; set; }

        [DataType(DataType.DateTime)]
        [Required(ErrorMessage = "Čas konce události je povinný")]
        [ValidatorForEnd]
        public DateTime End { get; set; }

        [ValidatorForEndApplication]
        public DateTime? EndOfApplications { get; set; }

        public string Description { get; set; }
        [Required(ErrorMessage = "Jméno Organizátora je povinné")]
        [RegularExpression("^[A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}[\\s][A-ZĚŠČŘŽÝÁÍÉÚŮÓĎŤŇ]{1}[a-žěščřžýáíé]{1,}$", ErrorMessage = "Zadané jméno nesplňuje požadovaný formát")]
        public string OrganizerName { get; set; }

        [Required(ErrorMessage = "Telefon organizátora je povinný")]
        [RegularExpression("(^(\\+420){0,1}(\\s){0,1}[1-9]{1}(\\d){2}(\\s){0,1}(\\d){3}(\\s){0,1}(\\d){3}$)",
         ErrorMessage = "Zadané telefonní číslo nesplňuje požadovaný formát")]
        public string OrganizerPhone { get; set; }

        [Required(ErrorMessage = "Místo konání události je povinné")]
        public string Venue { get; set; }

        /// <summary>
        /// Free text with no validation.
        /// </summary>
        public string EntryFee { get; set; }

        public bool CourtOne { get; set; }
        public bool CourtTwo { get; set; }
        public bool CourtThree { get; set; }
    }
}
