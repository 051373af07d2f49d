/*
 * Wraps another ICommand in a Freezable so that a command can be declared as a resource and bound
 * through the Command dependency property. CanExecute and Execute forward to the current target
 * command. Whenever the property changes, OnCommandChanged moves this object's single handler from
 * the old command's CanExecuteChanged to the new one. OnCommandCanExecuteChanged then re-raises
 * that event with this wrapper as the sender. The changed callback is what keeps the subscription
 * in step with the bound value.
 */
namespace PresentationLayer
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    public class CommandReference : Freezable, ICommand
    {
        #region Fields
        /// <summary>
        /// The property-changed callback is the only place where the wrapper subscribes to or
        /// unsubscribes from the target's event.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(
                "Command",
                typeof(ICommand),
                typeof(CommandReference),
                new PropertyMetadata(new PropertyChangedCallback(OnCommandChanged))
            );
        #endregion

        
        /// <summary>
        /// One delegate is created per instance so that the handler added to a command is the same
        /// one later removed from it.
        /// </summary>
        private readonly EventHandler commandCanExecuteChangedHandler;

        public CommandReference()
        {
            commandCanExecuteChangedHandler = OnCommandCanExecuteChanged;
        }

        #region Properties

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion

        #region Interfaces
        /// <summary>
        /// Reports false while no command is bound, so a bound control stays disabled until one is
        /// set.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return Command != null && Command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        public event EventHandler CanExecuteChanged;
        #endregion

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered on this type only, so the cast always succeeds.
            var commandReference = d as CommandReference;
            var oldCommand = e.OldValue as ICommand;
            var newCommand = e.NewValue as ICommand;

            if (oldCommand != null)
            {
                // The handlers are moved from the old command to the new one so CanExecuteChanged
                // follows whichever command is current. A single forwarding handler raises the event,
                // so handlers added later are forwarded too.
                oldCommand.CanExecuteChanged -= commandReference.commandCanExecuteChangedHandler;
            }

            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += commandReference.commandCanExecuteChangedHandler;
            }
        }

        private void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Freezable needs this to create copies; a copy starts empty, and the property system
        /// carries the Command value over.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }

    }
}
