using System;
namespace BusinessLayer {
    /// <summary>
    /// Reporting service event args
    /// </summary>
    public class ErrorReportEventArgs : EventArgs {
        /// <summary>
        /// True when the error report reached the reporting service.
        /// </summary>
        public bool Success { get; private set; }
        public ErrorReportEventArgs(bool success) {
            this.Success = success;
        }
    }
}
