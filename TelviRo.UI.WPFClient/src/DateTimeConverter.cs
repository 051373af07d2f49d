/*
 * A one-way WPF value converter that shows a DateTime as its long time followed by its short date,
 * formatted in the operating system's culture. DateTime.MinValue is shown as "unknown", and
 * converting back throws.
 */
using System;
using System.Windows.Data;
using System.Threading;
using ValtaTro.Utilities.Helpers;
using System.Globalization;

namespace TelviRo.UI.WPFClient
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a DateTime, because anything else fails this cast.
            DateTime dt = (DateTime)value;
            // The thread culture is switched only while formatting, because ToLongTimeString and
            // ToShortDateString use the current culture and ignore the culture parameter.
            Thread.CurrentThread.CurrentCulture = WMIHelper.GetOperatingSystemCultureInfo();
            string dateTime = "";
            if (dt == DateTime.MinValue)
                dateTime = "unknown";
            else
                dateTime = String.Format("{0} {1}", dt.ToLongTimeString(), dt.ToShortDateString());

            // Afterwards the culture is set to en-US, not to whatever culture the thread had
            // before the call.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            return dateTime;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
