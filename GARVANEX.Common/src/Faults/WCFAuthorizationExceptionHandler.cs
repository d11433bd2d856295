/*
 * Turns an AuthorizationException into a FaultException carrying a new AuthorizationFault, with
 * its Description as the fault reason; for any other exception it returns null.
 */
using System;
using System.ServiceModel;
using CommonComponents.ExceptionHandling.Server;
using GARVANEX.Common.Exceptions;

namespace GARVANEX.Common.Faults
{
	/// <summary>
	/// Обработчик исключений для отработки ошибок авторизации пользователя.
	/// </summary>
	public class WCFAuthorizationExceptionHandler : IExceptionHandler
	{
		Exception IExceptionHandler.HandleException(Exception exc, string method, Guid handlingInstanceId)
		{
			// The is test also matches types derived from AuthorizationException.
			if (exc is AuthorizationException)
			{
				var fault = new AuthorizationFault();
				return new FaultException<AuthorizationFault>(fault, fault.Description);
			}

			return null;
		}
	}
}
