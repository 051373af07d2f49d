using System;
using System.Windows;
using TelviRo.Business.Components;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities.ErrorReporting;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Shows an unhandled exception and sends it through ErrorReportComponent on request.
    /// DialogResult true asks App to restart the program.
    /// </summary>
    public partial class WindowExceptionReport : Window
    {
        private Exception exception;
        /// <summary>
        /// One component per window, so its completion events reach only this dialog.
        /// </summary>
        private ErrorReportComponent errorReportComponent = new ErrorReportComponent();

        public WindowExceptionReport(Exception exception)
        {
            InitializeComponent();
            this.exception = exception;
            TextBoxException.Text = exception.ToString();
            // Subscribed once here. A failed send re-enables the button, and every attempt reports
            // through this same handler.
            errorReportComponent.ReportErrorCompleted += errorReportComponent_ReportErrorCompleted;
        }

        private void ButtonSend_Click(object sender, RoutedEventArgs e)
        {
            // Stays disabled until a failure, so only one send runs at a time. A successful send
            // keeps it disabled.
            ButtonSend.IsEnabled = false;
            ProgressBar.Visibility = Visibility.Visible;
            TextBlockStatus.Text = "Sending the report...";
            try
            {
                // The result is shown by the ReportErrorCompleted handler. Only a failure to start
                // reaches the catch below.
                errorReportComponent.ReportErrorAsync(exception, TextBoxAdditionalInfo.Text);
            }
            catch (Exception ex)
            {
                // e.g. no endpoint configured: the report can't start.
                ShowReportResult(ex);
            }
        }

        private void errorReportComponent_ReportErrorCompleted(object sender, ReportErrorCompletedEventArgs e)
        {
            // A null Error is shown as success.
            ShowReportResult(e.Error);
        }

        private void ShowReportResult(Exception error)
        {
            ProgressBar.Visibility = Visibility.Collapsed;
            if (error == null)
            {
                TextBlockStatus.Text = "Thank you, the report has been sent.";
            }
            else
            {
                TextBlockStatus.Text = string.Format("The report could not be sent: {0}", new AppTextExceptionFormatter().Format(error));
                ButtonSend.IsEnabled = true;
            }
        }

        private void ButtonRestart_Click(object sender, RoutedEventArgs e)
        {
            // Valid only when the window was opened with ShowDialog. Setting it closes the window.
            DialogResult = true;
        }
    }
}
