/*
 * Starts the WPF client and routes its errors. At startup it upgrades saved user settings, fixes
 * the UI thread's culture to en-US, subscribes to the business layer's exception event, shows the
 * main window with its view model, and hooks unhandled dispatcher exceptions. Business-layer
 * errors show as a simple message box. Unhandled UI exceptions open a modal report window that can
 * restart the application.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Threading;
using System.Windows.Threading;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities;
using TelviRo.UI.WPFClient.Views;
using TelviRo.UI.WPFClient.ViewModels;
using ValtaTro.Utilities.Extensions;

namespace TelviRo.UI.WPFClient
{
    public partial class App : System.Windows.Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Runs before any view model or window exists, so views read settings that have
            // already been migrated.
            UpgradeSettingsIfNeeded();

            // Pins number and date formatting and parsing to en-US on the startup thread, whatever
            // the machine's locale.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            ApplicationExceptionHandler.ExceptionOccured += this.ApplicationExceptionHandler_ExceptionOccured;

            MainWindowViewModel vm = new MainWindowViewModel();
            WindowMain window = new WindowMain { DataContext = vm };
            window.Show();

            // Subscribed only after the main window is shown, so an exception thrown earlier in
            // this method does not reach HandleException.
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        private void ApplicationExceptionHandler_ExceptionOccured(object sender, TelviRo.Business.Entities.CustomEventArgs.ApplicationExceptionEventArgs e)
        {
            var formatter = new AppTextExceptionFormatter();

            CustomMessageBox.Show(e.Message, "Error");
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception);

            // Marking the exception handled keeps the application alive after the report dialog
            // instead of letting WPF terminate it.
            e.Handled = true;
        }

        /// <summary>
        /// A DialogResult of true launches a new process from the application assembly's path and
        /// shuts this one down. False or null, as when the dialog is simply closed, lets the app
        /// carry on.
        /// </summary>
        void HandleException(Exception ex)
        {
            bool? dialogResult;
            var wnd = new WindowExceptionReport(ex);

            wnd.SetOwner();
            wnd.ShowDialog();
            dialogResult = wnd.DialogResult;
            if (dialogResult.HasValue && dialogResult.Value)
            {
                System.Diagnostics.Process.Start(ResourceAssembly.Location);
                this.Shutdown();
            }
        }

        /// <summary>
        /// UpgradeSettings stays true until this method runs, so the migration happens once per
        /// settings store. Each settings class's Upgrade pulls in values from the previous
        /// version's user settings, and each class is saved on its own.
        /// </summary>
        void UpgradeSettingsIfNeeded()
        {
            if (TelviRo.Data.Properties.UpdateSettings.Default.UpgradeSettings)
            {
                // The flag is cleared and saved before any group is upgraded, so a failure in a
                // later group does not trigger another attempt on the next launch.
                TelviRo.Data.Properties.UpdateSettings.Default.UpgradeSettings = false;
                TelviRo.Data.Properties.UpdateSettings.Default.Save();

                TelviRo.Data.Properties.CopyItemBuildSettings.Default.Upgrade();
                TelviRo.Data.Properties.CopyItemBuildSettings.Default.Save();

                TelviRo.Data.Properties.CopySkillBuildSettings.Default.Upgrade();
                TelviRo.Data.Properties.CopySkillBuildSettings.Default.Save();

                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Upgrade();
                TelviRo.Data.Properties.DisplayOptionsSettings.Default.Save();

                TelviRo.Data.Properties.ItemsCollectionControlSettings.Default.Upgrade();
                TelviRo.Data.Properties.ItemsCollectionControlSettings.Default.Save();

                TelviRo.Data.Properties.WindowMainSettings.Default.Upgrade();
                TelviRo.Data.Properties.WindowMainSettings.Default.Save();

                TelviRo.Data.Properties.WindowsBindingsSettings.Default.Upgrade();
                TelviRo.Data.Properties.WindowsBindingsSettings.Default.Save();

                TelviRo.Data.Properties.WindowsPositionSettings.Default.Upgrade();
                TelviRo.Data.Properties.WindowsPositionSettings.Default.Save();
            }
        }
    }
}
