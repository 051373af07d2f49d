/*
 * Reports whether a WPF element is being hosted by a visual designer rather than running normally.
 */
using System.Windows;
using System.ComponentModel;

namespace ValtaTro.Utilities.Extensions
{
    public static class DependencyObjectExtension
    {
        public static bool IsInDesignMode(this DependencyObject control)
        {
            return DesignerProperties.GetIsInDesignMode(control);
        }
    }
}
