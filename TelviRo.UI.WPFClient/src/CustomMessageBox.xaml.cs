using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using ValtaTro.Utilities.Extensions;

/// <summary>
/// カスタムメッセージボックス二つのボタンつき
/// </summary>
namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        /// <summary>
        /// カスタムメッセージボックス
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="buttons">ボタンの種類</param>
        public CustomMessageBox(string title, string message, MessageBoxButton buttons)
        {
            InitializeComponent();
            LabelTop.Content = title;
            TextBlockMessage.Text = message;
            //ボタンの可視性を切り替え
            if (buttons == MessageBoxButton.OK)
            {
                // Any value other than Ok shows Yes and No. Hidden, not Collapsed, keeps the
                // unused buttons' layout space.
                ButtonNo.Visibility = Visibility.Hidden;
                ButtonYes.Visibility = Visibility.Hidden;
                ButtonOk.Visibility = Visibility.Visible;
            }
            else
            {
                ButtonNo.Visibility = Visibility.Visible;
                ButtonYes.Visibility = Visibility.Visible;
                ButtonOk.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows the message with an OK button, owned by the active window.
        /// </summary>
        public static MessageBoxResult Show(string message, string caption)
        {
            return Show(message, caption, MessageBoxButton.OK);
        }

        /// <summary>
        /// Shows the message modally; OK gives OK, otherwise Yes or No as the user answers.
        /// </summary>
        public static MessageBoxResult Show(string message, string caption, MessageBoxButton buttons)
        {
            var messageBox = new CustomMessageBox(caption, message, buttons) { Title = caption };
            messageBox.SetOwner();
            bool? result = messageBox.ShowDialog();
            if (buttons == MessageBoxButton.OK)
            {
                return MessageBoxResult.OK;
            }
            return result == true ? MessageBoxResult.Yes : MessageBoxResult.No;
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value. On a window opened with Show it throws.
            this.DialogResult = true;
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // OK also returns true, so a caller cannot tell OK apart from Yes.
            this.DialogResult = true;
        }
    }
}
