/*
 * Converts a TavernHero to its Name for display. Converting back builds a new TavernHero that has
 * only Name set, not the original object. Any null or other-typed input gives null.
 */
namespace PresentationLayer
{
    using System;
    using System.Globalization;
    using System.Text;
    using System.Windows.Data;

    using BusinessLayer;

    public class TavernHeroConverter : IValueConverter
    {
        #region Methods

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
                return new TavernHero { Name = value.ToString() };
            }

            return null;
        }

        #endregion
    }
}
