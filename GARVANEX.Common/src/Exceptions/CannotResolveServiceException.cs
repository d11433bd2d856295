using System;

namespace GARVANEX.Common.Exceptions
{
	/// <summary>
	/// The service asked for is not registered in the application host, or there is no host yet.
	/// </summary>
	[Serializable]
	public class CannotResolveServiceException : Exception
	{
		public CannotResolveServiceException(string message)
			: base(message)
		{
		}
	}
}
