/*
 * Code-behind for a XAML user control; the constructor only loads the markup, so all content and
 * behavior come from the XAML.
 */
namespace PresentationLayer
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for CircleProgressBarControl.xaml
    /// </summary>
    public partial class CircleProgressBarControl : UserControl
    {
        public CircleProgressBarControl()
        {
            InitializeComponent();
        }
    }
}
