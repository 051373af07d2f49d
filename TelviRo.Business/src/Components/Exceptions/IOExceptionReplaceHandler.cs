/*
 * Replaces a caught exception with an ApplicationException carrying a user-facing message; the
 * class is registered as a custom Enterprise Library exception handler through its attribute, and
 * the original exception is not kept as the inner exception.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Collections.Specialized;
using System.Net.Sockets;

namespace TelviRo.Business.Components.Exceptions
{
    [Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ConfigurationElementType(typeof(Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration.CustomHandlerData))]
    public class IOExceptionReplaceHandler : IExceptionHandler
    {
        public IOExceptionReplaceHandler(NameValueCollection ignore)
        {
        }

        public Exception HandleException(Exception exception, System.Guid handlingInstanceId)
        {
            // Only the inner exception is inspected: a socket failure means lost connectivity, and
            // anything else is reported as a file-system access problem.
            if (exception.InnerException is SocketException)
            {
                return new ApplicationException("internet connection has been lost.");
            }
            else
            {
                return new ApplicationException("could not access file system. Check your Windows account permisions.");
            }
        }
    }
}
