namespace ValtaTro.Utilities.Helpers
{
    using System.ComponentModel;
    using System.Windows;

    /// <summary>
    /// Checks every open window rather than a single element.
    /// </summary>
    public static class DesignerPropertiesHelper
    {
        /// <summary>
        /// Returns a boolean value indicating whether the program is in design mode. Used instead of
        /// <see cref="DesignerProperties.IsInDesignMode(System.Windows.DependencyObject)"/> because the latter doesn't work in some cases.
        /// </summary>
        /// <returns><c>true</c> if the program is in design mode; otherwise, <c>false</c>.</returns>
        public static bool IsInDesignMode()
        {
            // Application.Current is null when no WPF application exists, and this line then
            // throws.
            foreach (Window window in Application.Current.Windows)
            {
                if (DesignerProperties.GetIsInDesignMode((DependencyObject)window))
                {
                    return true;
                }
            }

            // With no open windows this returns false.
            return false;
        }
    }
}
