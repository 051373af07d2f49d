/*
 * An attached property for a TextBox that names a key. When that key is released, the Text binding
 * pushes its value to the source. If validation then passes, focus moves to the next element and
 * any command set through CommandProperties runs with a null parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace TelviRo.UI.WPFClient
{ 
    public static class UpdaterProperties
    {
        public static readonly DependencyProperty UpdateSourceOnKeyProperty =
            DependencyProperty.RegisterAttached("UpdateSourceOnKey", typeof(Key), typeof(TextBox),
            new PropertyMetadata(new PropertyChangedCallback(UpdateSourceOnKey_Changed)));

        public static void SetUpdateSourceOnKey(DependencyObject d, Key value)
        {
            d.SetValue(UpdateSourceOnKeyProperty, value);
        }

        public static Key GetUpdateSourceOnKey(DependencyObject d)
        {
            return (Key)d.GetValue(UpdateSourceOnKeyProperty);
        }

        private static void UpdateSourceOnKey_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = d as TextBox;
            // Each change of the property adds another KeyUp handler and none are removed; each
            // handler compares against the key value set at that change.
            textBox.KeyUp += new KeyEventHandler((object sender, KeyEventArgs keyArgs) =>
            {
                if (keyArgs.Key == (Key)e.NewValue)
                {
                    var exp = textBox.GetBindingExpression(TextBox.TextProperty);
                    exp.UpdateSource();
                    // HasError reflects validation rules on the Text binding, such as a hero-name
                    // check, so a rejected entry keeps focus and skips the command.
                    if (!exp.HasError)
                    {
                        // Focus moves on from whatever holds keyboard focus, normally this
                        // TextBox, so the chosen key acts like Tab after a valid entry.
                        var elementWithFocus = Keyboard.FocusedElement as UIElement;
                        elementWithFocus.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                        var command = textBox.GetValue(CommandProperties.CommandProperty) as ICommand;
                        if (command != null && command.CanExecute(null)) command.Execute(null);
                    }
                }
            });
        }
    }
}
