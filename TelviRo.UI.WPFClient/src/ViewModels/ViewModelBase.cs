/*
 * Base for view models that tells bindings about property changes and offers a shared help command
 * which opens the documentation with Process.Start inside HandleExceptions.UIPolicy.
 */
using System.ComponentModel;
using System.Diagnostics;
using TelviRo.Business.Components.Exceptions;
using TelviRo.UI.WPFClient.Commands;

namespace TelviRo.UI.WPFClient.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private DelegateCommand helpCommand;

        public DelegateCommand HelpCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                if (helpCommand == null) { helpCommand = new DelegateCommand(ShowHelp); }
                return helpCommand;
            }
        }

        private void ShowHelp()
        {
            HandleExceptions.UIPolicy(() => { Process.Start("http://docs.example/documentation"); });
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
    }
}
