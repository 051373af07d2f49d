/*
 * Code-behind for the edit window; it only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using TelviRo.UI.WPFClient.ViewModels;
using MS = System.Windows.Controls;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Interaction logic for WindowEdit.xaml
    /// </summary>
    public partial class WindowEdit
    {
        public WindowEdit()
        {
            InitializeComponent();
        }
    }
}
