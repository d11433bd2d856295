// Stand-in for Enterprise Library 3.x Exception Handling (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling):
// a policy of the exceptionHandling section picks the entry of the exception's type or its nearest configured base
// type, runs that entry's handlers in order, and its post-handling action tells the caller whether to rethrow.
using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }

    public enum PostHandlingAction
    {
        None,
        NotifyRethrow,
        ThrowNewException
    }

    public static class ExceptionPolicy
    {
        /// <summary>True when the caller should rethrow; with ThrowNewException the handlers' result is thrown here.</summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            Exception exceptionToThrow;
            bool rethrow = HandleException(exceptionToHandle, policyName, out exceptionToThrow);
            if (exceptionToThrow != null)
                throw exceptionToThrow;
            return rethrow;
        }

        /// <summary>True when the caller should rethrow; with ThrowNewException the handlers' result comes back in exceptionToThrow.</summary>
        public static bool HandleException(Exception exceptionToHandle, string policyName, out Exception exceptionToThrow)
        {
            if (exceptionToHandle == null)
                throw new ArgumentNullException("exceptionToHandle");
            exceptionToThrow = null;
            ExceptionHandlingSettings settings = (ExceptionHandlingSettings)new SystemConfigurationSource().GetSection(ExceptionHandlingSettings.SectionName);
            ExceptionPolicyData policy;
            if (settings == null || !settings.ExceptionPolicies.TryGetValue(policyName ?? string.Empty, out policy))
                throw new ConfigurationErrorsException("The exception policy '" + policyName + "' is not configured.");

            ExceptionTypeData entry = null;
            for (Type type = exceptionToHandle.GetType(); type != null && entry == null; type = type.BaseType)
                entry = policy.ExceptionTypes.Find(e => e.Type == type);
            if (entry == null)
                return true;

            Guid handlingInstanceId = Guid.NewGuid();
            Exception handled = exceptionToHandle;
            foreach (CustomHandlerData handlerData in entry.ExceptionHandlers)
            {
                IExceptionHandler handler = (IExceptionHandler)Activator.CreateInstance(handlerData.Type, handlerData.Attributes);
                handled = handler.HandleException(handled, handlingInstanceId);
            }
            switch (entry.PostHandlingAction)
            {
                case PostHandlingAction.None:
                    return false;
                case PostHandlingAction.ThrowNewException:
                    exceptionToThrow = handled;
                    return true;
                default:
                    return true;
            }
        }
    }
}
