namespace CommonComponents.Dal
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Serializable like its base, so it needs the protected serialization constructor below to
	/// cross remoting or serialization boundaries.
	/// </summary>
	[Serializable]
	public class DalPrepareException : DalException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DalPrepareException()
		{
		}

		/// <summary>
		/// Records which DAL object failed during preparation, with no message or inner exception.
		/// </summary>
		public DalPrepareException(ReadOnlyDalObjectName dalRObjectName)
			: base(dalRObjectName)
		{
		}

		/// <summary>
		/// Records the failing DAL object together with a description of what went wrong.
		/// </summary>
		public DalPrepareException(ReadOnlyDalObjectName dalRObjectName, string message)
			: base(dalRObjectName, message)
		{
		}

		/// <summary>
		/// Wraps the underlying failure so its stack trace is kept alongside the failing DAL
		/// object.
		/// </summary>
		public DalPrepareException(ReadOnlyDalObjectName dalRObjectName, Exception innerException)
			: base(dalRObjectName, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DalPrepareException" /> class with
		/// serialized data.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo" /> that holds the serialized
		/// object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext" /> that contains contextual
		/// information about the source or destination.</param>
		[System.Security.Permissions.SecurityPermission(
			System.Security.Permissions.SecurityAction.LinkDemand,
			Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		protected DalPrepareException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
