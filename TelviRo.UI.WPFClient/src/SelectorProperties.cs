/*
 * Provides an attached boolean property that makes a Selector scroll back to its top whenever its
 * item collection is reset. Setting the property to true subscribes to the Selector's Loaded
 * event. On Loaded, an instance is created that finds the Selector's ScrollViewer and handles the
 * Items CollectionChanged event. The instance is referenced only by that event subscription.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Селектор для свойств контролов типа <see cref="Selector"/>.
    /// </summary>
    public class SelectorProperties
    {
        /// <summary>
        /// Для скроллинга <see cref="ListBox"/>.
        /// </summary>
        private ScrollViewer listViewScrollViewer;

        public SelectorProperties(Selector Selector)
        {
            // Expects the template's first visual child to be a Border whose Child is a
            // ScrollViewer. This is why construction waits for Loaded, when the template's visual
            // tree is present.
            Border border = VisualTreeHelper.GetChild(Selector, 0) as Border;
            listViewScrollViewer = border.Child as ScrollViewer;

            ((INotifyCollectionChanged)Selector.Items).CollectionChanged += SelectorProperties_CollectionChanged;
        }

        /// <summary>
        /// Скроллит содержимое <see cref="ListBox"/> к вернему элементу
        /// при измнеии источника элеметов свойства<see cref="ItemsControl.ItemsSource"/>.
        /// </summary>
        public static readonly DependencyProperty ScrollToFirstItemOnItemsCollectionChangedProperty =
            DependencyProperty.RegisterAttached(
                "ScrollToFirstItemOnItemsCollectionChanged", 
                typeof(Boolean), 
                typeof(Selector),
                new PropertyMetadata(new PropertyChangedCallback(ScrollToFirstItemOnItemsCollectionChanged_Changed)));

        public static void SetScrollToFirstItemOnItemsCollectionChanged(DependencyObject d, Boolean scroll)
        {
            d.SetValue(ScrollToFirstItemOnItemsCollectionChangedProperty, scroll);
        }

        public static Boolean GetScrollToFirstItemOnItemsCollectionChanged(DependencyObject d)
        {
            return (Boolean)d.GetValue(ScrollToFirstItemOnItemsCollectionChangedProperty);
        }

        private static void ScrollToFirstItemOnItemsCollectionChanged_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((Boolean)e.NewValue)
            {
                Selector selector = d as Selector;
                // Only a change to true is handled; setting the property back to false leaves this
                // subscription in place.
                selector.Loaded += selector_Loaded;
            }
        }

        private static void selector_Loaded(object sender, RoutedEventArgs e)
        {
            new SelectorProperties(sender as Selector);
        }

        private void SelectorProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replacing ItemsSource raises Reset on the item collection, while single adds and
            // removes do not, so those leave the scroll position unchanged.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                listViewScrollViewer.ScrollToVerticalOffset(0);
            }
        }

    }
}
