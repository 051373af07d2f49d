/*
 * Options page that edits the stored CopySkillBuildSettings: the constructor fills the controls
 * from the settings, and Save copies the controls back and persists them. Because the control
 * listens to SettingsSaving, every save of these settings, from this page or elsewhere, reloads
 * the controls from the stored values.
 */
using TelviRo.Data.Properties;
using System.ComponentModel;
using System.Windows.Controls;

namespace TelviRo.UI.WPFClient
{
    public partial class CopySkillBuildControl : UserControl, IOptionsControl
    {
        public CopySkillBuildControl()
        {
            InitializeComponent();

            CopySkillBuildSettings.Default.SettingsSaving += CopySkillBuildSettings_SettingsSaving;

            UpdateControls();
        }

        public bool Save()
        {
            CopySkillBuildSettings.Default.Numerate = checkBoxNumerate.IsChecked.Value;
            CopySkillBuildSettings.Default.Separator = textBoxSeparator.Text;
            CopySkillBuildSettings.Default.SyntaxWord = textBoxSyntaxWord.Text;
            
            if (comboBoxOrientation.SelectedItem != null)
            {
                CopySkillBuildSettings.Default.Orientation = comboBoxOrientation.SelectedItem.ToString();
            }
            else
            {
                CopySkillBuildSettings.Default.Orientation = "";
            }

            // Saving raises SettingsSaving, which runs UpdateControls on the values just assigned.
            CopySkillBuildSettings.Default.Save();
            return true;
        }

        /// <summary>
        /// Nothing is reverted, so unsaved edits stay in the controls.
        /// </summary>
        public void Cancel()
        {
        }

        private void CopySkillBuildSettings_SettingsSaving(object sender, CancelEventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            checkBoxNumerate.IsChecked = CopySkillBuildSettings.Default.Numerate;
            textBoxSeparator.Text = CopySkillBuildSettings.Default.Separator;
            textBoxSyntaxWord.Text = CopySkillBuildSettings.Default.SyntaxWord;

            // The list is rebuilt on every refresh; SelectedItem matches by string value, so an
            // empty or unknown stored orientation selects nothing.
            comboBoxOrientation.Items.Clear();
            comboBoxOrientation.Items.Add("Horizontal");
            comboBoxOrientation.Items.Add("Vertical");
            comboBoxOrientation.SelectedItem = CopySkillBuildSettings.Default.Orientation;
        }
    }
}
