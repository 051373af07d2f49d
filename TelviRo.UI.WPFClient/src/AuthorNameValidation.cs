/*
 * Checks an author name in two stages: the shared NameValidation rule runs first and any failing
 * result is returned unchanged, then the name is rejected if it already appears in
 * Authors.Instance.
 */
using TelviRo.Business.Entities;
using System;
using System.Linq;
using System.Windows.Controls;

namespace TelviRo.UI.WPFClient
{
        public class AuthorNameValidation : ValidationRule
        {
            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                var authorNameValidator = new NameValidation();

                var result = authorNameValidator.Validate(value, cultureInfo);

                if (!result.IsValid)
                {
                    return result;
                }

                var authors = Authors.Instance;

                // Both sides are upper-cased, so "smith" matches a stored "Smith".
                if (authors.SingleOrDefault(a => a.ToUpper() == value.ToString().ToUpper()) != null)
                {
                    return new ValidationResult(false, "Provided author name already exists. Please enter different author name");
                }

                return new ValidationResult(true, null);
            }
        }
    }
