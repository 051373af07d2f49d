/*
 * Code-behind for the main window: clicking a hero button loads that hero into the Hero object
 * held as LayoutRoot's data context, fills the author list, then loads its info, item build and
 * comments. Choosing another author, editing, or changing display options re-runs parts of that
 * same chain on the same Hero. Four storyboards slide the per-side selection grids in and out, and
 * the _canShowGrid flag allows only one grid to open at a time. The remaining handlers copy builds
 * to the clipboard, keep the copy-format checkboxes from conflicting, and move, resize and close
 * the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace TelviRo
{
	public partial class Window1 : Window
    {
        /// <summary>
        /// Fetched once in the constructor. FindResource throws if a key is missing, so the window
        /// fails at construction rather than on the first click.
        /// </summary>
        Storyboard _showSentinelGrid;
        Storyboard _showScourgeGrid;
        Storyboard _hideSentinelGrid;
        Storyboard _hideScourgeGrid;

        bool _maximized;
        /// <summary>
        /// Cleared when a grid is shown and set again when any grid is hidden, so a second grid
        /// cannot open over the first.
        /// </summary>
        bool _canShowGrid = true;

        /// <summary>
        /// Reads the data context on every access. Every handler's changes therefore go to whatever
        /// Hero is bound at that moment.
        /// </summary>
        public Hero h
        {
            get { return LayoutRoot.GetValue(DataContextProperty) as Hero; }
        }

		public Window1()
		{
            this.InitializeComponent();
            _showSentinelGrid = this.FindResource("ShowSentinelGrid") as Storyboard;
            _showScourgeGrid = this.FindResource("ShowScourgeGrid") as Storyboard;
            _hideSentinelGrid = this.FindResource("HideSentinelGrid") as Storyboard;
            _hideScourgeGrid = this.FindResource("HideScourgeGrid") as Storyboard;

            // Runs once at startup, before any hero is chosen.
            ProgramControl.createItemCostList();
		}

      
        private void ButtonHero_Click(object sender, RoutedEventArgs e)
        {
            // Name and side must be set before checkAuthors and getHeroImage, which come next and
            // work from the newly chosen hero.
            this.h.Name = (sender as ButtonHero).HeroName;
            this.h.Side = (sender as ButtonHero).HeroSide;
            this.h.checkAuthors(this.ComboBoxAuthor);
            this.ImageHero.Source = this.h.getHeroImage();
            // checkAuthors may leave nothing selected. In that case Author keeps its previous
            // value.
            if (this.ComboBoxAuthor.SelectedItem != null)
            {    
                this.h.Author = this.ComboBoxAuthor.SelectedItem.ToString();
            }
            this.h.getInfo();
            this.h.updateItemBuild();
            this.RichTextBoxComments.Document = ProgramControl.SetComment(this.h.Comments);
            // Any side other than "Sentinel" is treated as Scourge. Only the grid of the chosen
            // side is hidden, and the flag is reset so a grid can be opened again.
            if (this.h.Side == "Sentinel")
            {
                _hideSentinelGrid.Begin(this);
                _canShowGrid = true;
            }
            else
            {
                _hideScourgeGrid.Begin(this);
                _canShowGrid = true;
            }
        }

        // modifier le build en fonction dux choix de l'auteur
        private void ComboBoxAuthor_DropDownClosed(Object sender, EventArgs e)
        {
            // A closed drop-down with no selection changes nothing.
            if (this.ComboBoxAuthor.SelectedItem != null)
            {
                this.h.Author = this.ComboBoxAuthor.SelectedItem.ToString();
                this.h.getInfo();
                this.h.updateItemBuild();
                this.RichTextBoxComments.Document = ProgramControl.SetComment(this.h.Comments);
            }
        }

        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            // Editing needs a chosen author. Without one, the button does nothing.
            if (this.h.Author != null)
            {
                WindowEdit w = new WindowEdit(h);
                w.Owner = this;
                // ShowDialog blocks, so the cleanup below runs only after the edit window closes.
                // The author list is then reloaded, and the combo is set back to the current
                // author.
                w.ShowDialog();
                this.h.CheckEmptyItem = false;
                this.h.RemoveEmptyItem("Item");
                this.h.RemoveEmptyItem("Skill");
                this.h.checkAuthors(this.ComboBoxAuthor);
                this.ComboBoxAuthor.Text = this.h.Author;
            }
        }

        private void CheckBoxDisplay_Click(object sender, RoutedEventArgs e)
        {
            this.h.updateItemBuild();
        }


        // update UserType et update Build
        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Runs on every key release, so the build is rebuilt on each keystroke.
            this.h.UserType = this.TextBoxUserType.Text;
            this.h.updateItemBuild();
        }

        private void ButtonCopyItem_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopyItemBuildToClipboard();
        }

        /// <summary>
        /// Clicking horizontal clears vertical, and the vertical handler does the reverse, so both
        /// flags are never set by these clicks.
        /// </summary>
        private void CheckBoxCopyHorizontal_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopyVertical = false;
        }

        private void CheckBoxCopyVertical_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopyHorizontal = false;
        }
        private void ButtonCopySkillBuild_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopySkillBuildToClipboard();
        }

        /// <summary>
        /// Image copy excludes both the text format and the numbering option. Choosing either of
        /// those in turn clears image.
        /// </summary>
        private void checkBoxCopyAsImage_Click(object sender, RoutedEventArgs e)
        {
            this.checkBoxCopyAsText.IsChecked = false;
            this.checkBoxItemNumerate.IsChecked = false;
        }

        private void checkBoxCopyAsText_Click(object sender, RoutedEventArgs e)
        {
            this.checkBoxCopyAsImage.IsChecked = false;
        }

        private void checkBoxItemNumerate_Click(object sender, RoutedEventArgs e)
        {
            this.checkBoxCopyAsImage.IsChecked = false;
        }

        private void buttonAbout_Click(object sender, RoutedEventArgs e)
        {
            WindowAbout w = new WindowAbout();
            w.Owner = this;
            w.ShowDialog();
        }

        //Gestion de l'affichage du carrousel et des 'lights'

        private void ButtCircleSentinel_Click(object sender, RoutedEventArgs e)
        {
            if (_canShowGrid)
            {
                _showSentinelGrid.Begin(this);
                _canShowGrid = false;
            }
        }

        private void ButtCircleScourge_Click(object sender, RoutedEventArgs e)
        {
            if (_canShowGrid)
            {
                _showScourgeGrid.Begin(this);
                _canShowGrid = false;
            }
        }

        private void GridSentinel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _hideSentinelGrid.Begin(this);
            _canShowGrid = true;
        }

        private void GridScourge_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _hideScourgeGrid.Begin(this);
            _canShowGrid = true;
        }


        #region Fenetre

        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so the move starts only on a
            // left-button press.
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonMaximizie_Click(object sender, RoutedEventArgs e)
        {
            // Uses its own flag instead of reading WindowState. For example, starting from Normal:
            // the first click maximizes and sets the flag, and the second click restores Normal.
            if (!this._maximized)
            {
                this.WindowState = System.Windows.WindowState.Maximized;
                this._maximized = true;
            }
            else
            {
                this.WindowState = System.Windows.WindowState.Normal;
                this._maximized = false;
            }
        }

        private void ButtonMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        #endregion

        #region copy Skill

        /// <summary>
        /// Same mutual clearing as for the item copy orientation, applied to the skill build flags.
        /// </summary>
        private void checkBoxCopySkillVertical_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopySkillHorizontal = false;
        }

        private void checkBoxCopySkillHorizontal_Click(object sender, RoutedEventArgs e)
        {
            this.h.CopySkillVertical = false;
        }
        #endregion
    }
}
