using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Windows.Controls;
using TelviRo.Data.Properties;
using ValtaTro.Utilities.Helpers.KeyBindings;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Option page: the key gestures of WindowsBindingsSettings. Copies are edited; Save stores
    /// them, Cancel drops them.
    /// </summary>
    public partial class KeyBindingsControl : UserControl, IOptionsControl
    {
        private Dictionary<string, SerializableKeyGesture> gestures;

        public KeyBindingsControl()
        {
            InitializeComponent();
            UpdateControls();
        }

        public bool Save()
        {
            // Pushes a row still being edited into the copies before they are stored.
            dataGridBindings.CommitEdit(DataGridEditingUnit.Row, true);
            foreach (var gesture in gestures)
            {
                // A clone is stored, so later edits on this page don't change the settings until
                // the next Save.
                WindowsBindingsSettings.Default[gesture.Key] = gesture.Value.Clone();
            }
            WindowsBindingsSettings.Default.Save();
            return true;
        }

        public void Cancel()
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Only gesture-typed settings that have a value are shown, each as a clone keyed by
            // setting name.
            gestures = WindowsBindingsSettings.Default.Properties.Cast<SettingsProperty>()
                .Where(p => p.PropertyType == typeof(SerializableKeyGesture) && WindowsBindingsSettings.Default[p.Name] != null)
                .OrderBy(p => p.Name)
                .ToDictionary(p => p.Name, p => ((SerializableKeyGesture)WindowsBindingsSettings.Default[p.Name]).Clone());
            dataGridBindings.ItemsSource = gestures.Values.ToList();
        }
    }
}
