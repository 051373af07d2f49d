/*
 * An attached property that, when set true on a Window, stores the window's position, size and
 * state in application settings and restores them when the window initializes. Setting it creates
 * an instance that subscribes to the window's events, and those subscriptions keep the instance
 * alive as long as the window. Each move, resize or state change writes the setting and saves at
 * once, and closing writes both again. Keys come from the window's type name, so all windows of
 * one type share one entry.
 */
using System.Windows;
using System.Windows.Threading;
using TelviRo.Data.Properties;

namespace TelviRo.UI.WPFClient
{
    public class PositionProperties
    {
        public static readonly DependencyProperty SavePositionProperty =
            DependencyProperty.RegisterAttached("SavePositionAndState",
            typeof(bool), typeof(PositionProperties), new PropertyMetadata(new PropertyChangedCallback(SavePosition_Changed)));

        private Window window;

        /// <summary>
        /// For a window of type MainWindow this yields MainWindowPosition, and the settings class
        /// must hold a setting by that name.
        /// </summary>
        private string WindowPositionKey
        {
            get
            {
                return string.Format("{0}Position", window.GetType().Name);
            }
        }

        private string WindowStateKey
        {
            get
            {
                return string.Format("{0}State", window.GetType().Name);
            }
        }

        private PositionProperties(Window window)
        {
            this.window = window;
            this.window.StateChanged += window_StateChanged;
            this.window.LocationChanged += window_LocationChanged;
            this.window.SizeChanged += window_SizeChanged;
            this.window.Closing += window_Closing;
            // Restoring runs only if Initialized has not fired yet, so the property must be set
            // while the window is still initializing, as XAML attributes are.
            this.window.Initialized += window_Initialized;
        }

        public static void SetSavePositionAndState(DependencyObject d, bool save)
        {
            d.SetValue(SavePositionProperty, save);
        }

        public static bool GetSavePositionAndState(DependencyObject d)
        {
            return (bool)d.GetValue(SavePositionProperty);
        }

        private static void SavePosition_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            // Only a true value attaches handlers; setting it to false later does not detach them.
            if (window != null && (bool)e.NewValue)
            {
                new PositionProperties(window);
            }
        }

        private void window_StateChanged(object sender, System.EventArgs e)
        {
            SaveState();
        }
        private void window_LocationChanged(object sender, System.EventArgs e)
        {
            SaveBounds();
        }

        private void window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SaveBounds();
        }

        private void window_Initialized(object sender, System.EventArgs e)
        {
            // The stored Rect is turned to text with semicolons swapped for commas so Rect.Parse
            // accepts it. A stored empty Rect parses back to Rect.Empty, which leaves the window
            // at its designed size.
            Rect restoreBounds = Rect.Parse(WindowsPositionSettings.Default[WindowPositionKey].ToString().Replace(";",","));
            if (restoreBounds != Rect.Empty)
            {
                // A saved left edge past the primary screen, for example 2100 on a 1920-wide
                // screen, is reset to 0 so the window opens visibly; the size is still restored
                // unchanged.
                if (restoreBounds.Left > SystemParameters.PrimaryScreenWidth)
                {
                    window.Left = 0;
                }
                else
                {
                    window.Left = restoreBounds.Left;
                }

                if (restoreBounds.Top > SystemParameters.PrimaryScreenHeight)
                {
                    window.Top = 0;
                }
                else
                {
                    window.Top = restoreBounds.Top;
                }
                window.Height = restoreBounds.Height;
                window.Width = restoreBounds.Width;
            }

            var windowState = (WindowState)WindowsPositionSettings.Default[WindowStateKey];
            window.WindowState = windowState;
        }

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveBounds();
            SaveState();
        }

        private void SaveState()
        {
            // Minimized is never stored, so a window closed while minimized reopens in its last
            // normal or maximized state.
            if (window.WindowState != WindowState.Minimized)
            {
                WindowsPositionSettings.Default[WindowStateKey] = window.WindowState;
            }
            WindowsPositionSettings.Default.Save();
        }

        private void SaveBounds()
        {
            // RestoreBounds holds the normal-state rectangle even while the window is maximized or
            // minimized, so maximizing does not replace the saved size.
            WindowsPositionSettings.Default[WindowPositionKey] = window.RestoreBounds;
            WindowsPositionSettings.Default.Save();
        }
    }
}
