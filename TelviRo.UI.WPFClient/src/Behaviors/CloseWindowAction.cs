/*
 * Trigger action that closes the Window it targets whenever its trigger fires.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace TelviRo.UI.WPFClient.Behaviors
{
    public class CloseWindowAction : TargetedTriggerAction<Window>
    {
        protected override void Invoke(object parameter)
        {
            this.Target.Close();
        }
    }
}
