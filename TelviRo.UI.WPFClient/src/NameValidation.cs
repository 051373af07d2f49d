/*
 * Rejects a bound value whose text contains any printable character from
 * Path.GetInvalidFileNameChars, or whose text is empty or only whitespace. Control characters are
 * left out of both the check and the error message.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.IO;

namespace TelviRo.UI.WPFClient
{
	public class NameValidation : ValidationRule
	{
		public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
		{
			var invalidChars = Path.GetInvalidFileNameChars()
								.Where(c => !Char.IsControl(c))
								.Select(c => c.ToString())
								.ToArray();

			foreach (var invalidChar in invalidChars)
			{
				if (value.ToString().Contains(invalidChar))
				{
					var errorMessage = string.Format("Name cannot contain following chars: {0}", String.Join(" ", invalidChars));
					return new ValidationResult(false, errorMessage);
				}
			}
			// This check runs after the character check, so " / " reports the character error
			// instead of emptiness.
			if (value.ToString().Trim().Length == 0)
			{
				return new ValidationResult(false, "Name cannot be empty");
			}
			return new ValidationResult(true, null);
		}
	}
}
