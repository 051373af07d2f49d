using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using TelviRo.UI.WPFClient.ViewModels;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Interaction logic for WindowOptions.xaml. The pages come from OptionsWindowViewModel.
    /// </summary>
    public partial class WindowOptions : Window
    {
        public WindowOptions()
        {
            InitializeComponent();
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // TreeView.SelectedItem can't be bound, so the choice is handed on here.
            ((OptionsWindowViewModel)DataContext).SelectedOption = e.NewValue as TreeViewItem;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The window is closing already, so the close request that reverting raises is not
            // acted on (a window can't be closed again while it closes).
            var triggers = Interaction.GetTriggers(this);
            while (triggers.Count > 0)
                triggers.RemoveAt(0);
            ((OptionsWindowViewModel)DataContext).HandleViewClosing();
        }
    }
}
