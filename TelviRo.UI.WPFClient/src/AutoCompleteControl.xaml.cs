/*
 * Suggestion popup attached to a separate TextBox. Assigning TargetControl hooks that box's focus,
 * key and text events, and each text change or focus gain filters Items by case-insensitive
 * substring into the list box shown in the popup. Up and Down keys walk that list, and the
 * selected entry's Name is written back into the box. The userIsSelectingItem flag and
 * selectedIndex are shared by the key handlers, the selection handler and SuggestList, so writing
 * a chosen name into the box does not rebuild the list being navigated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TelviRo.UI.WPFClient
{
    public partial class AutoCompleteControl : UserControl
    {
        /// <summary>
        /// Changing this moves the event subscriptions from the previous TextBox to the new one;
        /// see targetControl_Changed.
        /// </summary>
        public static readonly DependencyProperty TargetControlProperty =
            DependencyProperty.Register("TargetControl", typeof(TextBox), typeof(AutoCompleteControl),
            new PropertyMetadata(new PropertyChangedCallback(targetControl_Changed))
            );

        /// <summary>
        /// Only a false value has an effect; see isPopupOpen_Changed.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(AutoCompleteControl),
            new PropertyMetadata(false, new PropertyChangedCallback(isPopupOpen_Changed))
            );

        /// <summary>
        /// Registered as IList&lt;AutoCompleteEntry&gt;, so the Items getter casts the stored value
        /// to that type.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.Register("Items", typeof(IList<AutoCompleteEntry>), typeof(AutoCompleteControl));

        /// <summary>
        /// Text shorter than this closes the popup instead of filtering; left unset it is 0, so
        /// even empty text is filtered and matches every entry.
        /// </summary>
        public static readonly DependencyProperty MinimumProvidedCharactersProperty =
            DependencyProperty.Register("MinimumProvidedCharacters", typeof(int), typeof(AutoCompleteControl));

        /// <summary>
        /// True while a key press or a selection is writing into the TextBox, so
        /// targetControl_TextChanged skips rebuilding the suggestions.
        /// </summary>
        private bool userIsSelectingItem = false;

        /// <summary>
        /// Index of the highlighted suggestion, -1 for none; each rebuild that finds matches resets
        /// it, so the first Down press selects item 0.
        /// </summary>
        private int selectedIndex = -1;

        public AutoCompleteControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets / sets the TextBox that the AutoCompleteControl is attached to.
        /// </summary>
        public TextBox TargetControl
        {
            get { return (TextBox)GetValue(TargetControlProperty); }
            set { SetValue(TargetControlProperty, value); }
        }

        /// <summary>
        /// Gets / sets whether the popup window is open or not.
        /// </summary>
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        public IEnumerable<AutoCompleteEntry> Items
        {
            get { return (IList<AutoCompleteEntry>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public int MinimumProvidedCharacters
        {
            get { return (int)GetValue(MinimumProvidedCharactersProperty); }
            set { SetValue(MinimumProvidedCharactersProperty, value); }
        }

        /// <summary>
        /// TargetControl Changed event. This attaches / detaches the events needed on the control.
        /// </summary>
        private static void targetControl_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue)
            {
                AutoCompleteControl control = d as AutoCompleteControl;
                TextBox oldTextBox = e.OldValue as TextBox;
                TextBox newTextBox = e.NewValue as TextBox;

                // Unhooking the old box first keeps a replaced TextBox from still driving this
                // control.
                if (oldTextBox != null)
                {
                    oldTextBox.LostFocus -= control.targetControl_LostFocus;
                    oldTextBox.KeyUp -= control.targetControl_KeyUp;
                    oldTextBox.GotFocus -= control.targetControl_GotFocus;
                    oldTextBox.PreviewKeyDown -= control.targetControl_PreviewKeyDown;
                    oldTextBox.TextChanged -= control.targetControl_TextChanged;
                }

                if (newTextBox != null)
                {
                    // The popup is positioned against whichever box is attached.
                    control.popup.PlacementTarget = newTextBox;
                    newTextBox.LostFocus += control.targetControl_LostFocus;
                    newTextBox.GotFocus += control.targetControl_GotFocus;
                    newTextBox.KeyUp += control.targetControl_KeyUp;
                    newTextBox.PreviewKeyDown += control.targetControl_PreviewKeyDown;
                    newTextBox.TextChanged += control.targetControl_TextChanged;
                }
            }
        }

        private static void isPopupOpen_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Opening is left to SuggestList; setting the property to true does not open the
            // popup.
            if ((bool)e.NewValue == false)
            {
                AutoCompleteControl control = d as AutoCompleteControl;

                control.popup.IsOpen = false;
            }
        }

        private void targetControl_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!userIsSelectingItem)
            {
                SuggestList();
            }
        }

        private void targetControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key handled stops its default processing, so Tab closes the popup
            // instead of moving focus.
            if (e.Key == Key.Tab || e.Key == Key.Escape)
            {
                popup.IsOpen = false;
                e.Handled = true;
            }

            // Up stops at index 0 and Down at the last item; with 3 matches, Down presses from -1
            // go to 0, 1, 2 and then stop. The caret is kept at the end of the text.
            if (e.Key == Key.Up && selectedIndex > 0)
            {
                userIsSelectingItem = true;
                listBox.SelectedIndex = --selectedIndex;
                listBox.ScrollIntoView(listBox.SelectedItem);
                TargetControl.SelectionStart = TargetControl.Text.Length;
            }
            if (e.Key == Key.Down && selectedIndex < listBox.Items.Count - 1)
            {
                userIsSelectingItem = true;
                listBox.SelectedIndex = ++selectedIndex;
                listBox.ScrollIntoView(listBox.SelectedItem);
                TargetControl.SelectionStart = TargetControl.Text.Length;
            }
        }

        private void targetControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key ends the selecting state, so later typing rebuilds the list again.
            userIsSelectingItem = false;
        }

        private void targetControl_LostFocus(object sender, RoutedEventArgs e)
        {
            popup.IsOpen = false;
        }

        private void targetControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the box shows suggestions for its current text straight away.
            SuggestList();
        }

        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chosen entry becomes the text; the suggestions are not rebuilt for it.
            var entry = listBox.SelectedItem as AutoCompleteEntry;
            if (entry != null && TargetControl != null)
            {
                // The previous flag value is restored rather than cleared, so a selection made
                // during an arrow key press stays marked until that key's KeyUp.
                bool selecting = userIsSelectingItem;
                userIsSelectingItem = true;
                TargetControl.Text = entry.Name;
                TargetControl.SelectionStart = TargetControl.Text.Length;
                userIsSelectingItem = selecting;
            }
        }

        private void SuggestList()
        {
            var element = TargetControl.Text;

            // Example with MinimumProvidedCharacters 2: "a" closes the popup, while "ab" filters
            // Items.
            if(element.Length >= MinimumProvidedCharacters)
            {
                if (Items != null)
                {
                    // Matching ignores case, so "ab" matches an entry named "Abbey".
                    listBox.ItemsSource = this.Items.Where(s => s.Name.ToUpper().Contains(element.ToUpper())).Select(s => s);

                    if (listBox.Items.Count > 0)
                    {
                        popup.IsOpen = true;
                        TargetControl.Text = element;
                        TargetControl.SelectionStart = TargetControl.Text.Length;

                        if (listBox.Items.Count > 0)
                        {
                            listBox.ScrollIntoView(listBox.Items[0]);
                        }

                        // A new list has no selection, so navigation starts again from -1.
                        selectedIndex = -1;

                        return;
                    }
                }

                // Reached when Items is null or nothing matches.
                popup.IsOpen = false;
                selectedIndex = -1;
            }
            else
            {
                popup.IsOpen = false;
            }
        }
    }
}
