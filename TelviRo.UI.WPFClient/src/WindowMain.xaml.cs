using System.ComponentModel;
using System.Configuration;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TelviRo.Business.Entities;
using TelviRo.Data.Properties;
using TelviRo.UI.WPFClient.ViewModels;
using ValtaTro.Utilities.Helpers.KeyBindings;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Interaction logic for WindowMain.xaml
    /// </summary>
    public partial class WindowMain : Window
    {
        public WindowMain()
        {
            InitializeComponent();
            this.DataContextChanged += WindowMain_DataContextChanged;
            // Gestures edited in the options window apply once they are saved.
            WindowsBindingsSettings.Default.SettingsSaving += (sender, e) => SetKeyBindings();
            SetKeyBindings();
        }

        private void WindowMain_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldViewModel = e.OldValue as MainWindowViewModel;
            if (oldViewModel != null)
                oldViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            var viewModel = e.NewValue as MainWindowViewModel;
            if (viewModel != null)
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Once the new side is set, the taverns fade out; the storyboard's command then
            // announces SelectedSide and the taverns refill.
            if (e.PropertyName == "SelectedSideState" && ((MainWindowViewModel)sender).SelectedSideState == PropertyState.Loaded)
            {
                ((Storyboard)FindResource("ChangeSideStoryboard")).Begin(this);
            }
        }

        /// <summary>
        /// Each key gesture setting owned by this window runs the view model's command of the same
        /// name, e.g. the setting "Refresh" runs RefreshCommand.
        /// </summary>
        private void SetKeyBindings()
        {
            this.InputBindings.Clear();
            foreach (SettingsProperty property in WindowsBindingsSettings.Default.Properties)
            {
                var gesture = WindowsBindingsSettings.Default[property.Name] as SerializableKeyGesture;
                if (gesture != null && gesture.OwnerWindowName == "WindowMain")
                {
                    var inputBinding = new InputBinding(ApplicationCommands.NotACommand, gesture);
                    BindingOperations.SetBinding(inputBinding, InputBinding.CommandProperty, new Binding(property.Name + "Command"));
                    this.InputBindings.Add(inputBinding);
                }
            }
        }
    }
}
