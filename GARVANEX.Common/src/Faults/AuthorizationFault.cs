/*
 * Defines a serializable authorization fault whose description is either a default or
 * caller-supplied text, plus an exception handler that turns an AuthorizationException into a
 * CommunicationFaultException carrying that fault. The handler leaves other exceptions unwrapped.
 */
using System;
using CommonComponents.ExceptionHandling;
using CommonComponents.ExceptionHandling.Server;
using CommonComponents.Communication;
using GARVANEX.Common.Exceptions;

namespace GARVANEX.Common.Faults
{
    /// <summary>
    /// Отказ авторизации
    /// </summary>
    [Serializable]
    public class AuthorizationFault : BaseFault
    {
        /// <summary>
        /// Конструктор пустого отказа (описание по умолчанию)
        /// </summary>
        public AuthorizationFault()
        {
            // The handler below always builds its fault with this constructor, so this text
            // becomes the message it returns.
            Description = "Access is denied";
        }
        /// <summary>
        /// Конструктор отказа
        /// </summary>
        /// <param name="description">Описание отказа</param>
        public AuthorizationFault(string description)
        {
            Description = description;
        }
    }

    /// <summary>
    /// Перехватчик ошибок доступа
    /// </summary>
    public class CLAuthorizationExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// Only the type of exc is examined; method and handlingInstanceId are not used.
        /// </summary>
        Exception IExceptionHandler.HandleException(Exception exc, string method, Guid handlingInstanceId)
        {
            if (exc is AuthorizationException)
            {
                CommunicationFaultException<AuthorizationFault> res;
                AuthorizationFault d = new AuthorizationFault();

                // The fault's Description is also passed as the exception message.
                res = new CommunicationFaultException<AuthorizationFault>(d, d.Description);
                return res;
            }
            // Any exception other than AuthorizationException produces null.
            return null;
        }
    }
}
