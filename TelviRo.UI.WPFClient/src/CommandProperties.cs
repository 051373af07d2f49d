using System.Windows;
using System.Windows.Input;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Attached command for controls that run a view model command from their own events: the hero
    /// buttons of HeroesTavernControl (with the hero's name), the item buttons of
    /// HeroItemsControl (with the item) and a TextBox with UpdaterProperties.UpdateSourceOnKey.
    /// </summary>
    public static class CommandProperties
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(CommandProperties));

        public static void SetCommand(DependencyObject d, ICommand command)
        {
            d.SetValue(CommandProperty, command);
        }

        public static ICommand GetCommand(DependencyObject d)
        {
            return (ICommand)d.GetValue(CommandProperty);
        }
    }
}
