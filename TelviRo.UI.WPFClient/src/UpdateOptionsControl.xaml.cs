/*
 * Update-options page that shows and saves the CheckAtStartup setting and can start an update
 * check on demand. The checkbox is filled from UpdateSettings.Default on creation and again
 * whenever those settings save, including saves from Save here. Cancel does nothing, so unsaved
 * edits stay in the checkbox.
 */
using System.Configuration;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TelviRo.Data.Properties;


namespace TelviRo.UI.WPFClient
{
    public partial class UpdateOptionsControl : UserControl, IOptionsControl
    {
        public UpdateOptionsControl()
        {
            InitializeComponent();
            UpdateSettings.Default.SettingsSaving += new SettingsSavingEventHandler(UpdateSettings_SettingsSaving);
            UpdateControls();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            UpdateControl.CheckUpdate();
        }

        #region IOptionsControl Members

        public bool Save()
        {
            // IsChecked.Value throws if the checkbox is indeterminate.
            UpdateSettings.Default.CheckAtStartup = checkBox.IsChecked.Value;
            UpdateSettings.Default.Save();
            return true;
        }

        public void Cancel()
        {
            
        }

        #endregion

        private void UpdateControls()
        {
            checkBox.IsChecked = UpdateSettings.Default.CheckAtStartup;
        }


        /// <summary>
        /// This fires just before any save of the shared default settings, so the checkbox shows
        /// the value being written.
        /// </summary>
        private void UpdateSettings_SettingsSaving(object sender, CancelEventArgs e)
        {
            UpdateControls();
        }
    }
}
