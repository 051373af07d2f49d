/*
 * Binding converter that turns a generic collection into a list of AutoCompleteEntry for the
 * autocomplete control, reading each item's Name and ImagePath properties by reflection. A null
 * value, or one failing the IsGenericIEnumerable check, yields null; an element type without a
 * Name property yields an empty list.
 */
using ValtaTro.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace TelviRo.UI.WPFClient
{
    public class AutoCompleteEntryConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value.GetType().IsGenericIEnumerable())
            {
                List<AutoCompleteEntry> autoCompleteEntryCollection = new List<AutoCompleteEntry>();

                Type[] x = value.GetType().GetGenericArguments();
                // The element type is the first generic argument of the runtime type, so a List<T>
                // gives T.
                Type t0 = x[0];

                if (t0.GetProperties().SingleOrDefault(p => p.Name == "Name") != null)
                {
                    foreach (var item in value as System.Collections.IEnumerable)
                    {
                        Type t = item.GetType();
                        // Properties are read from each item's own runtime type; a missing
                        // ImagePath leaves the path empty.
                        PropertyInfo[] pis = t.GetProperties();
                        string name = string.Empty;
                        string picturePath = string.Empty;

                        foreach (var opi in pis)
                        {
                            if (opi.Name == "Name")
                            {
                                name = (string)opi.GetValue(item, null);
                            }
                            else if (opi.Name == "ImagePath")
                            {
                                picturePath = (string)opi.GetValue(item, null);
                            }
                        }

                        // Items with an empty Name are skipped; a null Name is not equal to
                        // string.Empty, so such an item is still added.
                        if (name != string.Empty)
                        {
                            autoCompleteEntryCollection.Add(new AutoCompleteEntry(name, picturePath));
                        }
                    }
                }

                return autoCompleteEntryCollection;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
