/*
 * Enterprise Library exception handler that formats each exception it receives to text and
 * broadcasts that text through a static event. It then returns the same exception unchanged, so
 * the policy goes on with the original exception.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Collections.Specialized;
using TelviRo.Business.Entities.CustomEventArgs;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;

namespace TelviRo.Business.Components.Exceptions
{
    /// <summary>
    /// The attribute lets configuration declare this as a custom handler, and the constructor takes
    /// the attribute collection in the shape such handlers are built with. The collection itself is
    /// not used.
    /// </summary>
    [ConfigurationElementType(typeof(CustomHandlerData))]
    public class ApplicationExceptionHandler : IExceptionHandler
    {
        private AppTextExceptionFormatter formatter;

        /// <summary>
        /// The event is static, so subscribers hear from every instance the policy creates and stay
        /// attached until they unsubscribe.
        /// </summary>
        public static event EventHandler<ApplicationExceptionEventArgs> ExceptionOccured;

        public ApplicationExceptionHandler(NameValueCollection ignore)
        {
            formatter = new AppTextExceptionFormatter();
        }

        #region IExceptionHandler Members

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            OnExceptionOccured(new ApplicationExceptionEventArgs(formatter.Format(exception)));

            // Returning the input untouched means this handler neither wraps nor replaces the
            // exception.
            return exception;
        }
        #endregion

        private void OnExceptionOccured(ApplicationExceptionEventArgs e)
        {
            if (ExceptionOccured != null)
            {
                ExceptionOccured(this, e);
            }
        }
    }
}
