namespace CommonComponents.ExceptionHandling.Server
{
	using System;

	/// <summary>
	/// Exception handling specific constants.
	/// </summary>
	public static class ExceptionShieldingConstants
	{
		/// <summary>
		/// The default name of the exception policy.
		/// </summary>
		public const string DefaultExceptionPolicy = "WCF Exception Shielding";

		/// <summary>
		/// Communication specific exception policy name.
		/// </summary>
		public const string CommunicationExceptionPolicy
			= "Communication Exception Shielding";
	}

	/// <summary>
	/// Attribute used for specifying which special exception handlers
	/// should be used for a specific fault.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,
		AllowMultiple = true,
		Inherited = true)]
	public class FaultSpecificHandlerAttribute : Attribute
	{
		/// <summary>
		/// Holds the handler type as given; the constructor checks neither null nor that the type
		/// implements IExceptionHandler.
		/// </summary>
		Type _handlerType;

		/// <summary>
		/// The Constructor.
		/// </summary>
		/// <param name="handlerType">The type of the exception handler to use.</param>
		public FaultSpecificHandlerAttribute(Type handlerType)
		{
			this._handlerType = handlerType;
		}

		/// <summary>
		/// Gets the type of the exception handler to be used.
		/// </summary>
		/// <value>The type of the handler.</value>
		public Type HandlerType
		{
			// AllowMultiple and Inherited let one class carry several of these, including ones
			// declared on base classes, so readers must expect a list.
			get { return _handlerType; }
		}
	}

	/// <summary>
	/// Attribute used for specifying which special exception shielders
	/// should be used for a service implementation.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class,
		AllowMultiple = true,
		Inherited = true)]
	public class ExceptionHandlerAttribute : Attribute
	{
		/// <summary>
		/// Stored unchecked, like the fault-specific handler type, so a null or unrelated type
		/// surfaces only when the attribute is read.
		/// </summary>
		Type _exceptionHandlerType;

		/// <summary>
		/// The Constructor.
		/// </summary>
		/// <param name="exceptionHandlerType">The type of the
		/// exception handler to use.</param>
		public ExceptionHandlerAttribute(Type exceptionHandlerType)
		{
			this._exceptionHandlerType = exceptionHandlerType;
		}

		/// <summary>
		/// Gets the type of the exception handler to be used.
		/// </summary>
		/// <value>The type of the handler.</value>
		public Type ExceptionHandlerType
		{
			// Several of these may apply to one class, including inherited ones, so callers
			// reading attributes get zero or more handler types.
			get { return _exceptionHandlerType; }
		}
	}

	/// <summary>
	/// Exception handler interface.
	/// </summary>
	public interface IExceptionHandler
	{
		/// <summary>
		/// Takes an exception and gets a
		/// new exception to be thrown to the caller.
		/// </summary>
		/// <param name="exc">The incomming exception.</param>
		/// <returns>The new exception to throw
		/// to the caller method.</returns>
		Exception HandleException(Exception exc, string method,
				Guid handlingInstanceId);
	}
}
