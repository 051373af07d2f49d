/*
 * Describes a keyboard shortcut made of one key and a modifier set, tied to an owner window name
 * and a description, and lets WPF test key events against it. Each property setter stores its
 * value and then raises PropertyChanged, while the constructors set fields without notifying.
 * Clone gives an independent copy.
 */
using ValtaTro.Utilities.Helpers.KeyBindings;
using System;
using System.Configuration;
using System.ComponentModel;
using System.Windows.Input;

namespace ValtaTro.Utilities.Helpers.KeyBindings
{
    /// <summary>
    /// Application settings store the gesture as a string, converted through the named
    /// TypeConverter.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.String)]
    [TypeConverter(typeof(SerializableKeyGestureConverter))]
    public class SerializableKeyGesture: InputGesture, INotifyPropertyChanged, ICloneable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private Key key;
        private ModifierKeys modifier;
        private string description;
        private string ownerWindowName;

        public string OwnerWindowName
        {
            get { return ownerWindowName; }
            set
            {
                ownerWindowName = value;
                OnPropertyChanged("OwnerWindowName");
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public System.Windows.Input.Key Key
        {
            get { return key; }
            set
            {
                key = value;
                OnPropertyChanged("Key");
            }
        }

        public ModifierKeys Modifier

        {
            get { return modifier; }
            set
            {
                modifier = value;
                OnPropertyChanged("Modifier");
            }
        }
        
        /// <summary>
        /// Gesture with no modifier, such as F5 alone.
        /// </summary>
        public SerializableKeyGesture(Key key, string ownerWindowName, string description):
            this(key, ModifierKeys.None, ownerWindowName, description) { }

        /// <summary>
        /// Fields are assigned directly, so construction raises no PropertyChanged events.
        /// </summary>
        public SerializableKeyGesture(Key key, ModifierKeys modifier, string ownerWindowName, string description)
        {
            this.key = key;
            this.modifier = modifier;
            this.ownerWindowName = ownerWindowName;
            this.description = description;
        }

        #region ICloneable Members

        /// <summary>
        /// Copies the four field values into a new instance; handlers attached to PropertyChanged
        /// are not carried over.
        /// </summary>
        public SerializableKeyGesture Clone()
        {
            return new SerializableKeyGesture(key, modifier, ownerWindowName, description);
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion

        #region InputGesture Members

        /// <summary>
        /// targetElement is ignored, and any input other than a keyboard event returns false.
        /// </summary>
        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            if (inputEventArgs is System.Windows.Input.KeyEventArgs)
            {
                var keyArgs = inputEventArgs as System.Windows.Input.KeyEventArgs;
                if (keyArgs.Key == key)
                {
                    // Reads the live keyboard state and needs exact equality: a Ctrl+S gesture
                    // fails when Ctrl+Shift+S is pressed.
                    if (Keyboard.Modifiers == modifier)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        #endregion

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is null when nobody has subscribed, so raising it without this check would
            // throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
