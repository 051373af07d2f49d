/*
 * Input for a membership type: a price, a type label, a validity checked by a custom validator,
 * and an AllSeason flag.
 */
using PresentationLayer.Validators.MembershipValidators;
using System.ComponentModel.DataAnnotations;

namespace PresentationLayer.Models.MembershipModels
{
    public class CreateMembershipType
    {
        /// <summary>
        /// The range rejects 0 and negative values, so 1 is the lowest accepted price.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Cena členství musí být alespoň 1 Kč")]
        public int Price { get; set; }
        public string Type { get; set; }

        [ValidatorForValidity]
        public int Validity { get; set; }

        public bool AllSeason { get; set; }
    }
}
