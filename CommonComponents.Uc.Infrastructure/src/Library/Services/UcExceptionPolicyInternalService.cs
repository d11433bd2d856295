/*
 * Serves both IUcExceptionPolicyInternalService and IExceptionPolicy by passing every
 * HandleException call to one host policy. When the host policy is null, a nested fallback takes
 * its place, so the forwarding code never needs its own null checks.
 */
using System;
using CommonComponents.ExceptionHandling;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    internal class UcExceptionPolicyInternalService : IUcExceptionPolicyInternalService, IExceptionPolicy
    {
        /// <summary>
        /// Сервис предоставляемый ЕКП.
        /// </summary>
        IExceptionPolicy hostExceptionPolicyService;

        /// <summary>
        /// опасный конструктор - для передачи null
        /// </summary>
        /// <param name="hostExceptionPolicyService"></param>
        internal UcExceptionPolicyInternalService(IExceptionPolicy hostExceptionPolicyService)
        {
            // A null host policy is replaced here, so hostExceptionPolicyService is never null
            // after construction.
            this.hostExceptionPolicyService = hostExceptionPolicyService ?? new NullExceptionPolicyService();
        }

        #region IUcExceptionPolicyService Members

        public bool HandleException(Exception exceptionToHandle, string policyName, IPolicyList<ILifetimePolicy> exceptionContext, out Exception exceptionToThrow)
        {
            // exceptionContext is not passed on, so the host sees the same call as the
            // three-argument overload.
            return hostExceptionPolicyService.HandleException(exceptionToHandle, policyName, out exceptionToThrow);
        }

        public bool HandleException(Exception exceptionToHandle, string policyName)
        {
            return hostExceptionPolicyService.HandleException(exceptionToHandle, policyName);
        }

        public bool HandleException(Exception exceptionToHandle, string policyName, out Exception exceptionToThrow)
        {
            return hostExceptionPolicyService.HandleException(exceptionToHandle, policyName, out exceptionToThrow);
        }

        #endregion


        /// <summary>
        /// Fallback used when no host policy was given: both overloads return true for every
        /// exception.
        /// </summary>
        private class NullExceptionPolicyService : IExceptionPolicy
        {

            #region IUcExceptionPolicyService Members

            public bool HandleException(Exception exceptionToHandle, string policyName)
            {
                return true;
            }

            public bool HandleException(Exception exceptionToHandle, string policyName, out Exception exceptionToThrow)
            {
                // The original exception becomes the inner exception of the new
                // UcUnhandledException, so callers that throw exceptionToThrow keep the original
                // cause.
                exceptionToThrow = new UcUnhandledException("Необработанная ошибка ЕКП.", exceptionToHandle);
                return true;
            }

            #endregion
        }
    }
}
