/*
 * Enterprise Library handler that always replaces the incoming exception with a new one about
 * corrupted XML data. XML parse and schema-validation errors get their message embedded in an
 * ApplicationException. Any other exception becomes a plain Exception with fixed text.
 */
using System;
using System.Collections.Specialized;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using System.Xml;
using System.Xml.Schema;

namespace TelviRo.Business.Components.Exceptions
{
    [ConfigurationElementType(typeof(CustomHandlerData))]
    public class XmlExceptionReplaceHandler : IExceptionHandler
    {
        public XmlExceptionReplaceHandler(NameValueCollection ignore)
        {
        }

        #region IExceptionHandler Members

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            // The replacement carries no inner exception, so only the original message text
            // survives, and only in the XML branch.
            if (exception is XmlException || exception is XmlSchemaValidationException)
                return new ApplicationException(string.Format("Loading xml file contains corrupted data:\n\n{0}\n\nLoading has been cancelled.", exception.Message));
            else
                return new Exception("Loading xml file contains corrupted data. Loading has been cancelled.");
        }

        #endregion
    }
}
