/*
 * A binding validation rule that accepts a value only when its text exactly matches a hero name in
 * the collection loaded when the rule is built; any other text fails with a message for WPF to
 * show.
 */
using System.Linq;
using System.Windows.Controls;
using System.Globalization;

using TelviRo.Business.Entities;
using TelviRo.Business.Components;


namespace TelviRo.UI.WPFClient
{
    public class HeroNameValidation : ValidationRule
    {
        private HeroesCollection heroesCollection;

        public HeroNameValidation()
        {
            heroesCollection = HeroesCollectionComponent.Load();
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string heroName = value.ToString();
            // SingleOrDefault throws if two heroes share a name, so names must be unique; the
            // comparison is case-sensitive.
            if (heroesCollection.Heroes.SingleOrDefault(h => h.Name == heroName) != null)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, "There is no such a hero");;
        }
    }
}
