using System;
using CommonComponents.ExceptionHandling;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// The interface provides methods for exception handling and processing.
    /// It extends the standard CommonComponents.ExceptionHandling.IExceptionPolicy with some more methods.
    /// </summary>
    public interface IUcExceptionPolicyInternalService : IExceptionPolicy
    {
      

        /// <summary>
        /// Handle the specified exception, using the given policy name and exception context and then
        /// return the resulting exception.
        /// </summary>
        /// <param name="exceptionToHandle">The exception to be handled and translated into a new one or null if the original exception remains.</param>
        /// <param name="policyName">The policy to use for processing the specified exception.</param>
        /// <param name="exceptionContext">Exception policy context to use for handling the exception.</param>
        /// <param name="exceptionToThrow">The new exception built by the policy in case it was specified or OriginalException otherwise.</param>
        /// <returns>True if the exception should be rethrown, otherwise False.</returns>
        bool HandleException(Exception exceptionToHandle,
                             string policyName,
                             IPolicyList<ILifetimePolicy> exceptionContext,
                             out Exception exceptionToThrow);
    }
}
