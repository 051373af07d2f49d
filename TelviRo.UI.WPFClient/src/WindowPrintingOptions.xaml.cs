using System.Windows;
using TelviRo.Business.Entities;
using TelviRo.UI.WPFClient.Views;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Chooses which of the hero's builds are printed, then shows them in WindowPrint.
    /// </summary>
    public partial class WindowPrintingOptions : Window
    {
        private HeroPrintingSettings heroPrintingSettings;

        public WindowPrintingOptions(Hero hero)
        {
            InitializeComponent();
            heroPrintingSettings = new HeroPrintingSettings(hero);
            DataContext = heroPrintingSettings;
        }

        private void ButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            var windowPrint = new WindowPrint(heroPrintingSettings) { Owner = this };
            windowPrint.ShowDialog();
        }
    }
}
