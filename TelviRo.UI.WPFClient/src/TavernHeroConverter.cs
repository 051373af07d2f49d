/*
 * A two-way converter between a TavernHero and its name: converting yields the hero's Name, and
 * converting back builds a new TavernHero that holds only the given text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TelviRo.Business.Entities;


namespace TelviRo.UI.WPFClient
{
    public class TavernHeroConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is TavernHero)
            {
                return ((TavernHero)value).Name;
            }

            return null;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is string)
            {
                // A fresh object is made each time rather than looked up, so the original hero's
                // other properties are not carried back to the source.
                return new TavernHero()
                {
                    Name = value.ToString()
                };
            }

            return null;
        }
    }
}
