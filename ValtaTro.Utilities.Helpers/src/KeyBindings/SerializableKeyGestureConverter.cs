using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;

namespace ValtaTro.Utilities.Helpers.KeyBindings
{
    /// <summary>
    /// Converts a SerializableKeyGesture to and from the text kept in the settings:
    /// "Key;Modifier;OwnerWindowName;Description", e.g. "F5;Control;WindowMain;Refresh build".
    /// </summary>
    public class SerializableKeyGestureConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                // Values that are not strings go to the base converter, which throws
                // NotSupportedException.
                return base.ConvertFrom(context, culture, value);
            }

            // The description is last, so it may itself hold ';'.
            var parts = text.Split(new[] { ';' }, 4);
            // Fewer than two fields throws IndexOutOfRangeException, and an unknown key or
            // modifier name throws ArgumentException. A missing owner or description is read back
            // as an empty string.
            return new SerializableKeyGesture(
                (Key)Enum.Parse(typeof(Key), parts[0]),
                (ModifierKeys)Enum.Parse(typeof(ModifierKeys), parts[1]),
                parts.Length > 2 ? parts[2] : string.Empty,
                parts.Length > 3 ? parts[3] : string.Empty);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var gesture = value as SerializableKeyGesture;
            if (destinationType == typeof(string) && gesture != null)
            {
                // Combined modifiers are written as "Control, Shift", which Enum.Parse reads back.
                // A null owner or description comes back as an empty string. A ';' inside the
                // owner name would shift the fields that follow it.
                return string.Format("{0};{1};{2};{3}", gesture.Key, gesture.Modifier, gesture.OwnerWindowName, gesture.Description);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
