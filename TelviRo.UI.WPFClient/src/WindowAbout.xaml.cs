using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// WindowAbout.xaml 的交互逻辑
    /// </summary>
    public partial class WindowAbout : Window
    {
        public WindowAbout()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 单击链接
        /// </summary>
        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Process.Start hands the string to the shell, which opens it with the default
            // handler. Failures are not caught here.
            System.Diagnostics.Process.Start("www.codeplex.com/TelviRo");
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closes only the about window.
            this.Close();
        }
        /// <summary>
        /// 单击链接
        /// </summary>
        private void TextBlock_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            // A mailto string opens the default mail client addressed to this contact.
            System.Diagnostics.Process.Start("mailto:contributor.one@mail.example");
        }
        /// <summary>
        /// 单击链接
        /// </summary>
        private void TextBlock_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("mailto:contributor.two@mail.example");
        }
    }
}
