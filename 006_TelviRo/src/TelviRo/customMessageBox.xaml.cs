using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

/// <summary>
/// カスタムメッセージボックス二つのボタンつき
/// </summary>
namespace TelviRo
{
    /// <summary>
    /// Interaction logic for customMessageBox.xaml
    /// </summary>
    public partial class customMessageBox : Window
    {
        /// <summary>
        /// カスタムメッセージボックス
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="buttons">ボタンの種類</param>
        public customMessageBox(string title, string message, EnumMessageBox.customMessageBoxButtons buttons)
        {
            InitializeComponent();
            LabelTop.Content = title;
            TextBlockMessage.Text = message;
            //ボタンの可視性を切り替え
            if (buttons == EnumMessageBox.customMessageBoxButtons.Ok)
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
