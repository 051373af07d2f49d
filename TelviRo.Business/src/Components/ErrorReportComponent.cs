/*
 * Sends exception reports asynchronously through an ErrorReportingServiceClient and passes each
 * completion on to this component's own ReportErrorCompleted subscribers. The client is created on
 * the first report and reused for every later one. Each report is labelled "TelviRo v" followed by
 * the executing assembly's version, and carries the exception's message and stack trace plus the
 * caller's extra text.
 */
using System;
using TelviRo.Business.Entities.ErrorReporting;
using System.Reflection;

namespace TelviRo.Business.Components
{
    public class ErrorReportComponent
    {
        #region Events
        public event EventHandler<ReportErrorCompletedEventArgs> ReportErrorCompleted;

        #endregion Events

        #region Members

        private ErrorReportingServiceClient errorReportClient;

        #endregion Members

        public void ReportErrorAsync(Exception exception, string additionalInfo)
        {
            // The client is created and its completion handler attached only once, so repeated
            // reports never subscribe twice and never raise ReportErrorCompleted twice for one
            // completion.
            if (errorReportClient == null)
            {
                errorReportClient = new ErrorReportingServiceClient();
                errorReportClient.ReportErrorCompleted += new EventHandler<ReportErrorCompletedEventArgs>(errorReportClient_ReportErrorCompleted);
            }
            // The exception must not be null, because its Message and StackTrace are read here.
            errorReportClient.ReportErrorAsync(string.Format("TelviRo v{0}", Assembly.GetExecutingAssembly().GetName().Version), exception.Message, exception.StackTrace, additionalInfo);
        }

        private void errorReportClient_ReportErrorCompleted(object sender, ReportErrorCompletedEventArgs e)
        {
            if (ReportErrorCompleted != null)
            {
                // Subscribers receive this component as the sender instead of the service client,
                // along with the client's own event arguments.
                ReportErrorCompleted(this, e);
            }
        }
    }
}
