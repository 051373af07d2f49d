// Stand-in for the Enterprise Library exception handling block (Microsoft.Practices.EnterpriseLibrary
// .ExceptionHandling and .Common), which is not served: named policies read from the program's
// configuration section "exceptionHandling", each a list of exception types with a chain of handlers
// and an action taken after them (None, NotifyRethrow or ThrowNewException).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration data type that a handler is built from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }

    public static class ExceptionPolicy
    {
        /// <summary>
        /// Runs the policy; returns true when the caller should rethrow the original exception.
        /// With ThrowNewException the exception the handlers returned is thrown here.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            Exception exceptionToThrow;
            bool rethrow = HandleException(exceptionToHandle, policyName, out exceptionToThrow);
            if (exceptionToThrow != null)
            {
                throw exceptionToThrow;
            }
            return rethrow;
        }

        /// <summary>
        /// Runs the policy; with ThrowNewException the exception the handlers returned comes back in
        /// exceptionToThrow instead of being thrown.
        /// </summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName, out Exception exceptionToThrow)
        {
            if (exceptionToHandle == null) throw new ArgumentNullException("exceptionToHandle");
            exceptionToThrow = null;

            var settings = ConfigurationManager.GetSection(ExceptionHandlingSettings.SectionName) as ExceptionHandlingSettings;
            List<ExceptionTypeData> policy;
            if (settings == null || !settings.Policies.TryGetValue(policyName, out policy))
            {
                throw new ConfigurationErrorsException(string.Format("The exception policy '{0}' is not configured.", policyName));
            }

            // The entry whose type is nearest to the exception's own type wins.
            ExceptionTypeData entry = null;
            for (Type type = exceptionToHandle.GetType(); type != null && entry == null; type = type.BaseType)
            {
                entry = policy.FirstOrDefault(e => e.Type == type);
            }
            if (entry == null)
            {
                return true;
            }

            Guid handlingInstanceId = Guid.NewGuid();
            Exception current = exceptionToHandle;
            foreach (var handler in entry.Handlers)
            {
                current = handler.HandleException(current, handlingInstanceId);
            }

            switch (entry.PostHandlingAction)
            {
                case PostHandlingAction.None:
                    return false;
                case PostHandlingAction.ThrowNewException:
                    exceptionToThrow = current;
                    return true;
                default:
                    return true;
            }
        }
    }

    public enum PostHandlingAction
    {
        None,
        NotifyRethrow,
        ThrowNewException
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    /// <summary>
    /// A custom handler's entry: its name, type and the other attributes, which the handler's
    /// constructor receives.
    /// </summary>
    public class CustomHandlerData
    {
        public CustomHandlerData(XmlElement element)
        {
            Attributes = new NameValueCollection();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                Attributes.Add(attribute.Name, attribute.Value);
            }
            Name = Attributes["name"];
            Type = Type.GetType(Attributes["type"], true);
            Attributes.Remove("name");
            Attributes.Remove("type");
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public NameValueCollection Attributes { get; private set; }

        public IExceptionHandler CreateHandler()
        {
            var elementType = (ConfigurationElementTypeAttribute)Attribute.GetCustomAttribute(Type, typeof(ConfigurationElementTypeAttribute));
            if (elementType == null || elementType.ConfigurationType != typeof(CustomHandlerData))
            {
                throw new ConfigurationErrorsException(string.Format("The handler '{0}' is not a custom handler.", Name));
            }
            return (IExceptionHandler)Activator.CreateInstance(Type, Attributes);
        }
    }

    public class ExceptionTypeData
    {
        public Type Type { get; set; }

        public PostHandlingAction PostHandlingAction { get; set; }

        public List<IExceptionHandler> Handlers { get; set; }
    }

    /// <summary>
    /// Reads the section:
    /// exceptionHandling/exceptionPolicies/add[@name]/exceptionTypes/add[@type, @postHandlingAction]/exceptionHandlers/add[@name, @type].
    /// </summary>
    public class ExceptionHandlingSettings : IConfigurationSectionHandler
    {
        public const string SectionName = "exceptionHandling";

        public Dictionary<string, List<ExceptionTypeData>> Policies { get; private set; }

        public object Create(object parent, object configContext, XmlNode section)
        {
            var settings = new ExceptionHandlingSettings { Policies = new Dictionary<string, List<ExceptionTypeData>>() };
            foreach (XmlElement policy in section.SelectNodes("exceptionPolicies/add"))
            {
                settings.Policies[policy.GetAttribute("name")] = policy.SelectNodes("exceptionTypes/add").Cast<XmlElement>()
                    .Select(type => new ExceptionTypeData
                    {
                        Type = Type.GetType(type.GetAttribute("type"), true),
                        PostHandlingAction = (PostHandlingAction)Enum.Parse(typeof(PostHandlingAction), type.GetAttribute("postHandlingAction")),
                        Handlers = type.SelectNodes("exceptionHandlers/add").Cast<XmlElement>()
                            .Select(handler => new CustomHandlerData(handler).CreateHandler()).ToList()
                    }).ToList();
            }
            return settings;
        }
    }
}
