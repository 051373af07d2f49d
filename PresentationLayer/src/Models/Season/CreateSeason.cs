/*
 * Form model for a season's start and end; the start validator also compares against End, so End
 * carries only Required.
 */
using PresentationLayer.Validators.SeasonValidators;
using System;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.Season
{
    public class CreateSeason
    {
        [Required(ErrorMessage = "Začátek sezóny je povinný")]
        [ValidatorForStart]
        public DateTime Start { get; set; }
        [Required(ErrorMessage = "Konec sezóny je povinný")]
        public DateTime End { get; set; }
    }
}
