using System;

namespace GARVANEX.Common.Exceptions
{
	/// <summary>
	/// The caller is not allowed to perform the operation; the authorization exception handlers turn it into an
	/// <see cref="GARVANEX.Common.Faults.AuthorizationFault"/>.
	/// </summary>
	[Serializable]
	public class AuthorizationException : Exception
	{
	}
}
