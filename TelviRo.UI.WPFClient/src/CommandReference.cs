/*
 * Freezable wrapper that exposes the ICommand held in its Command property as its own command,
 * forwarding CanExecute and Execute to it. Subscribers to CanExecuteChanged are kept in one
 * combined delegate that is attached to whichever command is current and moved across when Command
 * changes. As a Freezable it can be declared in XAML resources, and WPF creates copies through
 * CreateInstanceCore.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace TelviRo.UI.WPFClient
{
    public class CommandReference : Freezable, ICommand
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(CommandReference), new PropertyMetadata(OnCommandChanged));

        public CommandReference()
        {
        }

        /// <summary>
        /// Combined delegate of all CanExecuteChanged subscribers; this single instance is what the
        /// current Command holds.
        /// </summary>
        private EventHandler _canExecuteChangedHandler;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool CanExecute(object parameter)
        {
            // With no Command set, the reference reports that it cannot execute.
            return Command != null && Command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Delegates are immutable, so adding creates a new combined delegate; the old one is
            // detached from the command first and the new one attached afterwards, otherwise the
            // command would keep the stale one.
            add
            {
                ICommand command = Command;
                if (command != null)
                {
                    command.CanExecuteChanged -= _canExecuteChangedHandler;
                }
                _canExecuteChangedHandler += value;
                if (command != null)
                {
                    command.CanExecuteChanged += _canExecuteChangedHandler;
                }
            }
            remove
            {
                ICommand command = Command;
                if (command != null)
                {
                    command.CanExecuteChanged -= _canExecuteChangedHandler;
                }
                _canExecuteChangedHandler -= value;
                if (command != null)
                {
                    command.CanExecuteChanged += _canExecuteChangedHandler;
                }
            }
        }

        /// <summary>
        /// Either value may be null; each side is handled separately.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var commandReference = d as CommandReference;

            ICommand oldCommand = e.OldValue as ICommand;
            ICommand newCommand = e.NewValue as ICommand;

            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= commandReference._canExecuteChangedHandler;
            }

            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference._canExecuteChangedHandler;
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
