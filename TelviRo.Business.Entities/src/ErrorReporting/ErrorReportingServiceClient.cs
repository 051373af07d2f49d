namespace TelviRo.Business.Entities.ErrorReporting
{
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// Client of IErrorReportingService; its endpoint (contract "ErrorReporting.IErrorReportingService")
    /// is read from the program's configuration.
    /// </summary>
    public class ErrorReportingServiceClient : ClientBase<IErrorReportingService>
    {
        public event EventHandler<ReportErrorCompletedEventArgs> ReportErrorCompleted;

        public ErrorReportingServiceClient()
        {
        }

        /// <summary>
        /// Sends the report on a worker thread; ReportErrorCompleted is raised on the caller's context.
        /// </summary>
        public void ReportErrorAsync(string program, string exceptionMessage, string stackTrace, string additionalInfo)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            ThreadPool.QueueUserWorkItem(state =>
            {
                bool result = false;
                Exception error = null;
                try
                {
                    result = Channel.ReportError(program, exceptionMessage, stackTrace, additionalInfo);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                operation.PostOperationCompleted(args =>
                {
                    if (ReportErrorCompleted != null)
                    {
                        ReportErrorCompleted(this, (ReportErrorCompletedEventArgs)args);
                    }
                }, new ReportErrorCompletedEventArgs(result, error));
            });
        }
    }

    public class ReportErrorCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly bool result;

        public ReportErrorCompletedEventArgs(bool result, Exception error)
            : base(error, false, null)
        {
            this.result = result;
        }

        /// <summary>
        /// True when the service accepted the report; reading it throws the error of a failed call.
        /// </summary>
        public bool Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }
}
