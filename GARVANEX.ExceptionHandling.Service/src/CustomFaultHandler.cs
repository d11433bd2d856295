/*
 * Turns FaultExceptions raised inside a WCF operation into FaultContractWrapperException, picking
 * the fault detail according to whether its type is declared as a fault contract on the operation
 * now being served. Exceptions that are not FaultException, and requests whose action matches no
 * dispatch operation, are returned unchanged. ExceptionPolicyService forwards both overloads to
 * the static Enterprise Library ExceptionPolicy behind the IExceptionPolicy interface. The handler
 * reads OperationContext.Current, so it has to run on the thread handling the WCF request.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using CommonComponents.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.WCF;
using IExceptionPolicy = CommonComponents.ExceptionHandling.IExceptionPolicy;

namespace GARVANEX.ExceptionHandling.Service
{
    /// <summary>
    /// Tells Enterprise Library configuration to build this handler from CustomHandlerData, which
    /// supplies the NameValueCollection taken by the constructor.
    /// </summary>
    [ConfigurationElementType(typeof (CustomHandlerData))]
    public sealed class CustomFaultHandler : IExceptionHandler
    {
        private NameValueCollection _parameters;

        public CustomFaultHandler(NameValueCollection parameters)
        {
            _parameters = parameters;
        }

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            // Check whether the exception is a fault exception
            if (!(exception is FaultException))
            {
                return exception;
            }

            // Extract the operation name from WCF runtime. This is required to find the right
            // fault contract and action within the service description.
            OperationContext operationContext = OperationContext.Current;
            Message msg = operationContext.RequestContext.RequestMessage;

            // The operation is found by comparing each dispatch action with the request's Action
            // header, and the first match wins.
            DispatchOperation currentOperation =
                operationContext.EndpointDispatcher.DispatchRuntime.Operations.FirstOrDefault(op => op.Action == msg.Headers.Action);

            if (currentOperation == null)
            {
                return exception;
            }

            // Matches only exact detail types, so a subclass of a declared contract type does not
            // count as declared.
            Func<Type, bool> isFaultContract = faultType => currentOperation.FaultContractInfos.Any(
                fci => fci.Detail == faultType);

            //handle FaultException<T> type
            Type t = exception.GetType();
            Object fault = null;
            // Only a closed FaultException<T> carries a Detail. A plain FaultException leaves
            // fault null and ends in the UnknownFault branch.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(FaultException<>))
            {
                // Reflection reads the public Detail property because T is unknown at compile
                // time.
                fault = t.InvokeMember(
                    "Detail",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty,
                    null,
                    exception,
                    null);
            }

            if (fault != null)
            {
                Type faultDetailType = fault.GetType();
                if (fault is BaseFault)
                {
                    // The declared detail object is changed in place, so the original exception's
                    // detail also gets the new ID.
                    if (isFaultContract(faultDetailType))
                    {
                        var detail = fault as BaseFault;
                        detail.ID = handlingInstanceId;
                        return new FaultContractWrapperException(fault, handlingInstanceId, exception.Message);
                    }
                    else
                    {
                        // An undeclared BaseFault subtype is reduced to a plain BaseFault, and any
                        // fields beyond Description and HelpLink are dropped.
                        var detail = fault as BaseFault;
                        var result = new BaseFault();
                        result.ID = handlingInstanceId;
                        result.Description = detail.Description;
                        result.HelpLink = detail.HelpLink;
                        var message = exception.Message;
                        // If BaseFault itself is not declared, the handling id is appended on a
                        // new line. For example, message "Timeout" becomes "Timeout", a line
                        // break, the label, then the id.
                        if (!isFaultContract(typeof (BaseFault)))
                            message = message + "\r\n" + "ИД ошибки: " + handlingInstanceId;

                        return new FaultContractWrapperException(result, handlingInstanceId, message);
                    }
                }
                else
                {
                    // A detail that is not a BaseFault is passed on as it is. Its message gets the
                    // id only when its type is not declared.
                    var message = exception.Message;
                    if (!isFaultContract(faultDetailType))
                        message = message + "\r\n" + "ИД ошибки: " + handlingInstanceId;
                    return new FaultContractWrapperException(fault, handlingInstanceId, message);
                }
            }

            // Also reached when FaultException<T>.Detail is null, and the id is always appended
            // here.
            var unknown = new UnknownFault();
            var unknownMessage = exception.Message + "\r\n" + "ИД ошибки: " + handlingInstanceId;
            return new FaultContractWrapperException(unknown, handlingInstanceId, unknownMessage);
        }
    }

    /// <summary>
    /// Data contract with no members, used as the detail when no usable detail exists.
    /// </summary>
    [DataContract]
    class UnknownFault
    {
        public UnknownFault()
        {
        }
    }

    class ExceptionPolicyService : IExceptionPolicy
    {
        public bool HandleException(Exception exceptionToHandle, string policyName)
        {
            return ExceptionPolicy.HandleException(exceptionToHandle, policyName);
        }

        /// <summary>
        /// exceptionToThrow is filled in by ExceptionPolicy when the policy produces a replacement
        /// exception.
        /// </summary>
        public bool HandleException(Exception exceptionToHandle, string policyName, out Exception exceptionToThrow)
        {
            return ExceptionPolicy.HandleException(exceptionToHandle, policyName, out exceptionToThrow);
        }
    }
}
