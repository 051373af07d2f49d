using System;
using System.Windows;
using System.Windows.Media.Imaging;
using BusinessLayer;
using DataAccessLayer.Properties;
using Extensions;
using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Primitives;
using Binding = System.Windows.Data.Binding;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Media = System.Windows.Media;
using PresentationLayer.ViewModels;

namespace PresentationLayer
{
    /// <summary>
    /// Interaction logic for WindowEdit.xaml
    /// </summary>
    public partial class WindowEdit : Window
    {
        private bool _windowLoaded;
        private bool _isEditing;
        private bool _isDragging;
        private object _draggedItem;
        private DataGrid _dragSource;

        /// <summary>
        /// Create edit window
        /// </summary>
        public WindowEdit()
        {
            InitializeComponent();
            // State is restored first, and stored bounds are applied only to a normal window, so a
            // maximized or minimized window opens with default restore bounds.
            WindowState = WindowEditSettings.Default.WindowState;
            if (WindowState == WindowState.Normal)
            {
                this.SetLocation(WindowEditSettings.Default.WindowLocation);
                this.SetSize(WindowEditSettings.Default.WindowSize);
            }

            // The size handler saves nothing until this flag is set.
            _windowLoaded = true;
        }

        /// <summary>
        /// Gets or sets ViewModel for this window
        /// </summary>
        private EditViewModel ViewModel
        {
            get
            {
                // The view model lives on LayoutRoot's DataContext, not the window's, and this
                // returns null if it is not an EditViewModel.
                return LayoutRoot.GetValue(DataContextProperty) as EditViewModel;
            }
            set
            {
                LayoutRoot.SetValue(DataContextProperty, value);
            }
        }

        /// <summary>
        /// Handle button item clicked event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemsControl_ButtonItemClickedEvent(object sender, ButtonItemClickedEventArgs e)
        {
            // Item clicks are ignored while the items grid is disabled.
            if (DataGridItems.IsEnabled)
            {
                var item = new ItemHero
                                  {
                            Name = e.Item.Name,
                            Item = e.Item,
                            ItemsCollection = ItemsControl.ItemsCollection
                        };

                ViewModel.Hero.CurrentItems.Add(item);
                DataGridItems.ScrollIntoView(item);             
            }
        }

        /// <summary>
        /// Handle selection changed event - load hero build by given author
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxAuthor_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (ComboBoxAuthor.SelectedValue != null)
            {
                // Reloads the same hero and side under the chosen author; a cleared selection
                // (null) is ignored.
                LoadHero(ViewModel.Hero.Name, ViewModel.Hero.Side, ComboBoxAuthor.SelectedValue.ToString());
            }
        }

        /// <summary>
        /// Handle click event - close window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handle preview drag and drop effect - designate row for drag and drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_previewMouseLeftButtonDown(
            object sender,
            System.Windows.Input.MouseButtonEventArgs e)
        {
            // While a cell is being edited, clicks belong to the editor, so no drag starts.
            if (_isEditing)
            {
                return;
            }

            var row = UIHelpers.TryFindFromPoint<DataGridRow>(
                (UIElement)sender,
                e.GetPosition((DataGrid)sender));

            // Clicks on headers or empty grid space start no drag.
            if (row == null)
            {
                return;
            }

            _dragSource = (DataGrid)sender;
            _isDragging = true;
            _draggedItem = row.Item;

            // setup popup
            PopupStackPanel.Children.Clear();
            // Only ItemHero rows get an icon; ImagePath must be an absolute URI or the Uri
            // constructor throws.
            if (_draggedItem is ItemHero)
            {
                var imageItem = new System.Windows.Controls.Image
                                {
                                    Source =
                                        new BitmapImage(new Uri(((ItemHero)_draggedItem).ImagePath)),
                                    Width = 30,
                                    Height = 30
                                };

                PopupStackPanel.Children.Add(imageItem);
            }

            var textBlockRowName = new System.Windows.Controls.TextBlock
                                   {
                                       Text = _draggedItem.ToString(),
                                       VerticalAlignment = VerticalAlignment.Center,
                                       Margin = new Thickness(5, 0, 0, 0)
                                   };
            
            PopupStackPanel.Children.Add(textBlockRowName);
        }

        /// <summary>
        /// Handle drap end event - move row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A release during editing leaves the drag state as it is; the beginning-edit handler
            // clears it.
            if (!_isDragging || _isEditing)
            {
                return;
            }

            // The grid's current selection is taken as the drop target.
            var target = _dragSource.SelectedItem;

            if (target == null || !ReferenceEquals(target, _draggedItem)) // move
            {
                // Dragging row 4 onto row 1 gives Move(4, 1).
                int index = _dragSource.Items.IndexOf(_draggedItem);
                int targetIndex = _dragSource.Items.IndexOf(target);

                try
                {
                    // Move is found by name, so any source type with one public Move(int, int) can
                    // be reordered. A source with no Move method, an overload clash, or an index
                    // of -1 from a null target throws here and leaves the list unchanged.
                    var moveMethod = _dragSource.ItemsSource.GetType().GetMethod("Move");
                    moveMethod.Invoke(_dragSource.ItemsSource, new object[] { index, targetIndex });
                }
                catch
                {
                    // the above is an attempt to avoid refreshing the source. Hard coded to avoid having a common interface.
                }
            }

            // Runs whether or not a move happened, so the popup always closes on release.
            ResetDrapDrop();
        }

        /// <summary>
        /// Handle drag effect - move popup window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutRoot_mouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Moves after the button is released elsewhere are ignored.
            if (!_isDragging || e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
            {
                return;
            }

            if (!PopupRowName.IsOpen)
            {
                // The source grid stays read-only for the whole drag; ResetDrapDrop restores it.
                _dragSource.IsReadOnly = true;
                PopupRowName.IsOpen = true;
            }

            // ActualWidth and ActualHeight are 0 until the popup has been laid out once.
            Size popupSize = new Size(PopupRowName.ActualWidth, PopupRowName.ActualHeight);
            Point position = e.GetPosition(this);
            // Offset 10 px right so the popup does not sit under the pointer.
            position.X += 10;
            PopupRowName.PlacementRectangle = new System.Windows.Rect(position, popupSize);            
        }

        /// <summary>
        /// Handle beginning edit event - stop drag and drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_beginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            _isEditing = true;
            // Ends a drag already in progress so the row is not moved on release.
            if (_isDragging)
                ResetDrapDrop();
        }

        /// <summary>
        /// Handle stop edit event - allow to use drag and drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_cellEditending(object sender, DataGridCellEditEndingEventArgs e)
        {
            _isEditing = false;
        }

        /// <summary>
        /// Reset value for drap and drop
        /// </summary>
        private void ResetDrapDrop()
        {
            // Only called after a drag has set _dragSource.
            _isDragging = false;
            _dragSource.IsReadOnly = false;
            PopupRowName.IsOpen = false;
        }

         /// <summary>
        /// Select first lines in both data grids with skills and items
        /// </summary>
        private void SelectFirstValuesInDataGrids()
        {
            SelectFirstValueInDataGridSkillBuilds();
            SelectFirstValuInDataGridItemBuilds();
        }

        /// <summary>
        /// Select first data grid line in dataGridItemsBuilds
        /// </summary>
        private void SelectFirstValuInDataGridItemBuilds()
        {
            if (DataGridItemBuilds.Items.Count > 0)
            {
                DataGridItemBuilds.SelectedValue = DataGridItemBuilds.Items[0];
            }
        }

        /// <summary>
        /// Select first data grid line in dataGridSkillBuilds
        /// </summary>
        private void SelectFirstValueInDataGridSkillBuilds()
        {
            if (DataGridSkillBuilds.Items.Count > 0)
            {
                DataGridSkillBuilds.SelectedValue = DataGridSkillBuilds.Items[0];
            }
        }

        /// <summary>
        /// Scroll to first item in DataGridItems 
        /// </summary>
        private void ScrollToFirstItemInDataGridItems()
        {
            if (ViewModel.Hero.CurrentItems.Count > 0)
            {
                // Forces row generation so ScrollIntoView has a row to reach.
                DataGridItems.UpdateLayout();
                DataGridItems.ScrollIntoView(DataGridItems.Items[0]);                
            }
        }

        /// <summary>
        /// Load hero into window depending on given parameters
        /// </summary>
        /// <param name="heroName">Hero name</param>
        /// <param name="heroSide">Hero side</param>
        /// <param name="authorName">Author name</param>
        private void LoadHero(string heroName, Side heroSide, string authorName)
        {
            ViewModel.LoadHero(heroName, heroSide, authorName);
            // Selection runs after loading so it applies to the new rows.
            SelectFirstValuesInDataGrids();

            // For a hero named Foo the title reads "Foo - TelviRo".
            Title = string.Format("{0} - TelviRo", ViewModel.Hero.Name);
        }

        /// <summary>
        /// Handle window loaded event - select values for data grid - first line, build name for  title
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SelectFirstValuesInDataGrids();
            Title = string.Format("{0} - TelviRo", ViewModel.Hero.Name);
        }

        private void WinEdit_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_windowLoaded)
            {
                // Width and Height are saved on every size change.
                WindowEditSettings.Default.WindowSize = new Size(Width, Height);
                WindowEditSettings.Default.Save();
            }
        }

        private void WinEdit_LocationChanged(object sender, EventArgs e)
        {
            WindowEditSettings.Default.WindowLocation = new Point(Left, Top);
            WindowEditSettings.Default.Save();
        }

        private void WinEdit_StateChanged(object sender, EventArgs e)
        {
            // Window state is saved apart from size and location.
            WindowEditSettings.Default.WindowState = WindowState;
            WindowEditSettings.Default.Save();
        }
    }
}
