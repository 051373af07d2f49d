/*
 * Opens the main window at startup, bound to a new main view model.
 */
using System.Windows;
using PresentationLayer.ViewModels;

namespace PresentationLayer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // The data context is set before Show, so the window has its view model when first
            // displayed.
            var window = new WindowMain { DataContext = new MainViewModel() };
            window.Show();
        }
    }
}
