namespace CommonComponents.Dal
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Base of the DAL errors that name the DAL object they happened on; its message carries the object name and
	/// the cause's text.
	/// </summary>
	[Serializable]
	public class DalException : DalBaseException
	{
		public DalException()
		{
		}

		public DalException(ReadOnlyDalObjectName dalRObjectName)
			: base("DAL object {0}", Name(dalRObjectName))
		{
		}

		public DalException(ReadOnlyDalObjectName dalRObjectName, string message)
			: base("DAL object {0}: {1}", Name(dalRObjectName), message)
		{
		}

		public DalException(ReadOnlyDalObjectName dalRObjectName, Exception innerException)
			: this(dalRObjectName, innerException == null ? null : innerException.Message, innerException)
		{
		}

		protected DalException(ReadOnlyDalObjectName dalRObjectName, string message, Exception innerException)
			: base(string.Format("DAL object {0}: {1}", Name(dalRObjectName), message), innerException)
		{
		}

		protected DalException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		private static string Name(ReadOnlyDalObjectName dalRObjectName)
		{
			return dalRObjectName == null ? null : dalRObjectName.GetFullObjectName();
		}
	}

	/// <summary>
	/// A value could not be bound to the command parameter.
	/// </summary>
	[Serializable]
	public class DalBindException : DalException
	{
		public DalBindException(ReadOnlyDalObjectName dalRObjectName, string paramName, Exception innerException)
			: base(dalRObjectName, string.Format("parameter {0}: {1}", paramName, innerException.Message), innerException)
		{
		}

		protected DalBindException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// A parameter value could not be read back from the command.
	/// </summary>
	[Serializable]
	public class DalUnbindException : DalException
	{
		public DalUnbindException(ReadOnlyDalObjectName dalRObjectName, string paramName, Exception innerException)
			: base(dalRObjectName, string.Format("parameter {0}: {1}", paramName, innerException.Message), innerException)
		{
		}

		protected DalUnbindException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// A column of the result record is not in the result set.
	/// </summary>
	[Serializable]
	public class DalColumnNotFoundException : DalException
	{
		public DalColumnNotFoundException(ReadOnlyDalObjectName dalRObjectName, string columnName, Exception innerException)
			: base(dalRObjectName, string.Format("column {0} is not in the result set", columnName), innerException)
		{
		}

		protected DalColumnNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
