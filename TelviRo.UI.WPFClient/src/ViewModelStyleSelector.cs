/*
 * Provides an invisible, zero-size element that sets the Style of another element. Whenever Source
 * changes, TargetElement gets HighlightedStyle if Source's string form equals Value, and
 * DefaultStyle otherwise. TargetElement, both styles and Value are read only at that moment, so
 * changing them later has no effect until Source changes again.
 */
using System.Windows;

namespace TelviRo.UI.WPFClient
{
    public class ViewModelStyleSelector : FrameworkElement
    {
        public static readonly DependencyProperty TargetElementProperty = DependencyProperty.Register("TargetElement", typeof(FrameworkElement), typeof(ViewModelStyleSelector));

        public static readonly DependencyProperty DefaultStyleProperty = DependencyProperty.Register("DefaultStyle", typeof(Style), typeof(ViewModelStyleSelector));

        public static readonly DependencyProperty HighlightedStyleProperty = DependencyProperty.Register("HighlightedStyle", typeof(Style), typeof(ViewModelStyleSelector));

        /// <summary>
        /// Only this property registers a change callback, so it is the single trigger for
        /// restyling.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(ViewModelStyleSelector), new PropertyMetadata(
            new PropertyChangedCallback(Source_Changed)));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(ViewModelStyleSelector));

        public FrameworkElement TargetElement
        {
            get { return (FrameworkElement)GetValue(TargetElementProperty); }
            set { SetValue(TargetElementProperty, value); }
        }

        public Style DefaultStyle
        {
            get { return (Style)GetValue(DefaultStyleProperty); }
            set { SetValue(DefaultStyleProperty, value); }
        }

        public Style HighlightedStyle
        {
            get { return (Style)GetValue(HighlightedStyleProperty); }
            set { SetValue(HighlightedStyleProperty, value); }
        }

        public object Source
        {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// It is hidden and has a zero size so it can sit in a layout and take bindings without
        /// showing anything.
        /// </summary>
        public ViewModelStyleSelector()
        {
            this.Visibility = Visibility.Hidden;
            this.Width = 0;
            this.Height = 0;

        }

        /// <summary>
        /// For example, with Value "3" and Source set to the integer 3, Source.ToString() gives "3"
        /// and HighlightedStyle is applied. The string comparison is case-sensitive. A null Source
        /// always gets DefaultStyle, and nothing happens while TargetElement is null.
        /// </summary>
        private static void Source_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ViewModelStyleSelector viewModelStyleSelector = d as ViewModelStyleSelector;
            if (viewModelStyleSelector.TargetElement != null)
                if (viewModelStyleSelector.Source != null && viewModelStyleSelector.Value == viewModelStyleSelector.Source.ToString())
                {
                    viewModelStyleSelector.TargetElement.Style = viewModelStyleSelector.HighlightedStyle;
                }
                else
                {
                    viewModelStyleSelector.TargetElement.Style = viewModelStyleSelector.DefaultStyle;
                }
        }

    }
}
