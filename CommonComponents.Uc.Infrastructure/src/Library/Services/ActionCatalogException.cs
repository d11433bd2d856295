/*
 * A serializable exception with the three standard constructors, each passing the message and
 * inner exception on to Exception unchanged.
 */
using System;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
	[Serializable]
	public class ActionCatalogException : Exception
	{
		public ActionCatalogException()
		{
		}

		public ActionCatalogException(string message)
			: base(message)
		{
		}

		public ActionCatalogException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
