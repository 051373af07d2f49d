/*
 * An options page for how item builds are copied. It loads text boxes, two combo boxes and a check
 * box from CopyItemBuildSettings.Default, and Save writes them back and persists them. The
 * constructor subscribes to SettingsSaving before the first UpdateControls. Every later save of
 * the settings, from this control or any other code, therefore refills the controls from the
 * stored values.
 */
using System.Windows;
using System.Windows.Controls;
using TelviRo.Data.Properties;

namespace TelviRo.UI.WPFClient
{
    public partial class CopyItemBuildControl : UserControl, IOptionsControl
    {
        public CopyItemBuildControl()
        {
            InitializeComponent();
            
            // The handler stays attached to the static Default instance for as long as that
            // instance lives, so each constructed control keeps reacting to saves.
            CopyItemBuildSettings.Default.SettingsSaving += new System.Configuration.SettingsSavingEventHandler(CopyItemBuildSettings_SettingsSaving);
            UpdateControls();
        }

        public bool Save()
        {
            CopyItemBuildSettings.Default.StartBracket = this.textBoxStartBracket.Text;
            CopyItemBuildSettings.Default.EndBracket = this.textBoxEndBracket.Text;
            CopyItemBuildSettings.Default.SyntaxWord = this.textBoxSyntaxWord.Text;
            CopyItemBuildSettings.Default.Separator = this.textBoxHorizontalSeparator.Text;
            
            // A combo box with no selection is stored as an empty string. UpdateControls then
            // matches neither "Horizontal" nor "Vertical", so the combo box shows no selection.
            if (this.comboBoxOrientation.SelectedItem != null)
                CopyItemBuildSettings.Default.Orientation = this.comboBoxOrientation.SelectedItem.ToString();
            else
                CopyItemBuildSettings.Default.Orientation = "";

            if (this.comboBoxCopyAs.SelectedItem != null)
                CopyItemBuildSettings.Default.CopyAs = this.comboBoxCopyAs.SelectedItem.ToString();
            else
                CopyItemBuildSettings.Default.CopyAs = "";

            CopyItemBuildSettings.Default.Numerate = this.checkBoxNumerateItems.IsChecked.Value;
            
            // Saving raises SettingsSaving, so UpdateControls runs here and reloads the controls
            // from the values just written. The method then always reports success.
            CopyItemBuildSettings.Default.Save();
            return true;
        }

        /// <summary>
        /// Nothing is rolled back, so unsaved edits stay in the controls until the next
        /// UpdateControls.
        /// </summary>
        public void Cancel()
        {
            
        }

        private void CopyItemBuildSettings_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.UpdateControls();
        }

        private void UpdateControls()
        {
            this.textBoxStartBracket.Text = CopyItemBuildSettings.Default.StartBracket;
            this.textBoxEndBracket.Text = CopyItemBuildSettings.Default.EndBracket;
            this.textBoxSyntaxWord.Text = CopyItemBuildSettings.Default.SyntaxWord;
            this.textBoxHorizontalSeparator.Text = CopyItemBuildSettings.Default.Separator;

            // The items are cleared before they are added, so repeated calls do not duplicate
            // entries.
            this.comboBoxOrientation.Items.Clear();
            this.comboBoxOrientation.Items.Add("Horizontal");
            this.comboBoxOrientation.Items.Add("Vertical");
            // Selection matches the stored string by equality, so a stored value other than the
            // two added items leaves nothing selected.
            this.comboBoxOrientation.SelectedItem = CopyItemBuildSettings.Default.Orientation;

            this.comboBoxCopyAs.Items.Clear();
            this.comboBoxCopyAs.Items.Add("Image");
            this.comboBoxCopyAs.Items.Add("Text");
            this.comboBoxCopyAs.SelectedItem = CopyItemBuildSettings.Default.CopyAs;

            this.checkBoxNumerateItems.IsChecked = CopyItemBuildSettings.Default.Numerate;
            
        }
    }
}
