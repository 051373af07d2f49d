namespace LogicLayer
{
    using System;
    using System.Reflection;

    using BusinessLayer;
    using BusinessLayer.ErrorReporting;

    /// <summary>
    /// Logic controller for the ErrorReporting service.
    /// </summary>
    public class ErrorReportLogic
    {
        // A client for the ErrorReportingService.
        private ErrorReportingServiceClient errorReportClient = new ErrorReportingServiceClient();

        /// <summary>
        /// Creates a <see cref="ErrorReportLogic"/> object.
        /// </summary>
        public ErrorReportLogic()
        {
            // The handler is attached once here and again each time the client is replaced, so
            // every client instance forwards its completion.
            errorReportClient.ReportErrorCompleted += errorReportClient_ReportErrorCompleted;
        }

        /// <summary>
        /// An event handler that executes when the ReportErrorAsync method has finished.
        /// </summary>
        public event EventHandler<ErrorReportEventArgs> ReportErrorCompleted;

        /// <summary>
        /// Reports an error to ErrorReportingService.
        /// </summary>
        /// <param name="exception">The exception to report.</param>
        /// <param name="additionalInfo">Some additional info to report; use null to specify no addtional info.</param>
        public void ReportErrorAsync(Exception exception, string additionalInfo)
        {
            // The completion handler closes the client after each reply, so a later report needs a
            // fresh client; a closed WCF client cannot be reopened.
            if (errorReportClient.State == System.ServiceModel.CommunicationState.Closed
                || errorReportClient.State == System.ServiceModel.CommunicationState.Faulted)
            {
                errorReportClient.Abort();
                errorReportClient = new ErrorReportingServiceClient();
                errorReportClient.ReportErrorCompleted += errorReportClient_ReportErrorCompleted;
                errorReportClient.Open();
            }

            // The version is that of this assembly, not of the entry executable.
            string version = string.Format("TelviRo v{0}", Assembly.GetExecutingAssembly().GetName().Version);

            // The exception must not be null; its message and stack trace are sent as they are,
            // and the stack trace is null for an exception that was never thrown.
            errorReportClient.ReportErrorAsync(
                version,
                exception.Message,
                exception.StackTrace,
                additionalInfo);
        }

        private void errorReportClient_ReportErrorCompleted(object sender, ReportErrorCompletedEventArgs e)
        {
            if (ReportErrorCompleted != null)
            {
                // A failed call reaches subscribers as an unsuccessful report; e.Result is read only
                // when there was no error, as it throws otherwise.
                ReportErrorCompleted(this, new ErrorReportEventArgs(e.Error == null && e.Result));
            }

            // Closed only after subscribers have run.
            errorReportClient.Close();
        }
    }
}
