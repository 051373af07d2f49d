/*
 * An attached Command property for a Storyboard: once it is set, the storyboard's Completed event
 * runs the command with a null parameter when CanExecute allows it. A private flag attached to the
 * same object ensures the Completed handler is added only once, however often the command changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace TelviRo.UI.WPFClient
{
    public class StoryboardProperties
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand),
            typeof(StoryboardProperties), new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged)));

        private static readonly DependencyProperty IsCompletedHookedProperty =
            DependencyProperty.RegisterAttached("IsCompletedHooked", typeof(bool),
            typeof(StoryboardProperties), new PropertyMetadata(false));

        public static void SetCommand(DependencyObject d, ICommand command)
        {
            d.SetValue(CommandProperty, command);
        }

        public static ICommand GetCommand(DependencyObject d)
        {
            return (ICommand)d.GetValue(CommandProperty);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Storyboard storyboard = d as Storyboard;
            // Later changes to Command are not hooked again, but the handler reads the current
            // value when the storyboard completes, so a replaced command still runs.
            if ((bool)d.GetValue(IsCompletedHookedProperty))
            {
                return;
            }
            d.SetValue(IsCompletedHookedProperty, true);
            storyboard.Completed += (object sender, EventArgs args) =>
            {
                ICommand command = GetCommand(d);
                if (command != null && command.CanExecute(null))
                {
                    command.Execute(null);
                }
            };
        }
    }
}
