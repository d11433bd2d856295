namespace CommonComponents.Dal
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// The class defines the exception which will be throwed if execute call for the Dal object will occurred.
	/// </summary>
	[Serializable]
	public class DalExecuteSystemException : DalException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DalExecuteSystemException()
		{
		}

		/// <summary>
		/// Records which DAL object failed during execution.
		/// </summary>
		public DalExecuteSystemException(ReadOnlyDalObjectName dalRObjectName)
			: base(dalRObjectName)
		{
		}

		/// <summary>
		/// Wraps the underlying failure so its stack trace is kept alongside the failing DAL
		/// object.
		/// </summary>
		public DalExecuteSystemException(ReadOnlyDalObjectName dalRObjectName, Exception innerException)
			: base(dalRObjectName, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DalExecuteSystemException" /> class with
		/// serialized data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized
		/// object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext" /> that contains contextual
		/// information about the source or destination.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		protected DalExecuteSystemException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
