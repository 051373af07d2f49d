/*
 * Routes exceptions through named Enterprise Library policies, either an exception already caught
 * or one raised by running a delegate. The policy names used here are "UI Policy", "Business Logic
 * Policy" and "Update Policy", and each must exist in configuration. When a policy asks for a
 * rethrow, the same exception object is thrown again. Otherwise it is swallowed and the caller
 * carries on as though nothing failed.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace TelviRo.Business.Components.Exceptions
{
    public static class HandleExceptions
    {
        #region Policy

        public static void UIPolicy(Exception ex)
        {
            Handle(ex, "UI Policy");
        }

        public static void UIPolicy(Action operation)
        {
            Handle(operation, "UI Policy");
        }

        public static void BusinessLogicPolicy(Exception ex)
        {
            Handle(ex, "Business Logic Policy");
        }

        public static void BusinessLogicPolicy(Action operation)
        {
            Handle(operation, "Business Logic Policy");
        }

        public static void UpdatePolicy(Exception ex)
        {
            Handle(ex, "Update Policy");
        }

        /// <summary>
        /// The policy may produce a replacement exception in exceptionToThrow. Whether to throw it
        /// is left to the caller, and the policy's rethrow verdict is discarded.
        /// </summary>
        public static void UpdatePolicy(Exception ex, out Exception exceptionToThrow)
        {
            Handle(ex, "Update Policy", out exceptionToThrow);
        }
        #endregion Policy

        #region Handle

        private static void Handle(Exception ex, string policyName)
        {
            bool rethrow = ExceptionPolicy.HandleException(ex, policyName);

            if (rethrow)
            {
                throw ex;
            }
        }

        private static void Handle(Exception ex, string policyName, out Exception exceptionToThrow)
        {
            ExceptionPolicy.HandleException(ex, policyName, out exceptionToThrow);
        }

        /// <summary>
        /// The operation runs inside the try block. If it fails and the policy does not request a
        /// rethrow, this returns normally and the operation's remaining work is lost.
        /// </summary>
        private static void Handle(Action operation, string policyName)
        {
            try
            {
                operation();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, policyName);

                if (rethrow)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// When the operation throws and the policy swallows the exception, the default of T is
        /// returned, for example null for a class or 0 for int.
        /// </summary>
        private static T Handle<T>(Func<T> operation, string policyName)
        {
            T ret = default(T);

            Handle(() => ret = operation(), policyName);

            return ret;
        }

        #endregion Handle
    }
}
