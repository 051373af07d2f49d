/*
 * Makes the application's currently active window the owner of the given window, or clears the
 * owner when no window is active.
 */
using System.Windows;
using System.Linq;

namespace ValtaTro.Utilities.Extensions
{
    public static class WindowExtension
    {
        public static void SetOwner(this Window window)
        {
            window.Owner = Application.Current.Windows.Cast<Window>().SingleOrDefault(w => w.IsActive);
        }
    }
}
