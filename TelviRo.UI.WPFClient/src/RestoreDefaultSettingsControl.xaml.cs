using System.Windows.Controls;
using TelviRo.UI.WPFClient.ViewModels.Common;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Option page: restores the default settings when the options are saved.
    /// </summary>
    public partial class RestoreDefaultSettingsControl : UserControl, IOptionsControl
    {
        public RestoreDefaultSettingsControl()
        {
            InitializeComponent();
        }

        public bool Save()
        {
            // IsChecked must not be null; a three-state check box left indeterminate would throw
            // here.
            if (checkBoxRestore.IsChecked.Value)
            {
                ApplicationSettings.RestoreDefaults();
                // Unchecked so that a later Save doesn't restore the defaults again.
                checkBoxRestore.IsChecked = false;
            }
            return true;
        }

        public void Cancel()
        {
            checkBoxRestore.IsChecked = false;
        }
    }
}
