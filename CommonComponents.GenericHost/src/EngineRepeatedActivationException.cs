using System;
using System.Runtime.Serialization;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// In <see cref="EngineActivationMode.AppDomainBound"/> mode,
	/// the host engine is activated in an <see cref="AppDomain"/>. 
	/// If it is activated more than once, this exception is thrown.
	/// </summary>
	[Serializable]
	public class EngineRepeatedActivationException : HostBaseException
	{
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="EngineRepeatedActivationException"/> class.
		/// </summary>
		public EngineRepeatedActivationException()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="EngineRepeatedActivationException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
		public EngineRepeatedActivationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
