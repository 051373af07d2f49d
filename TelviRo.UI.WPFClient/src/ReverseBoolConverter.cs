/*
 * Inverts a bool for bindings: true becomes false and false becomes true; a non-bool value fails
 * the cast, and converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace TelviRo.UI.WPFClient
{
    public class ReverseBoolConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
