/*
 * Creates a classifier service from a service provider, optionally for a named configuration
 * profile.
 */
using System;

namespace CommonComponents.ThesAccess
{
	public interface IClassifierServiceFactory
	{
		IClassifierService GetClassifierService (IServiceProvider environment);
		IClassifierService GetClassifierService (IServiceProvider environment, string configProfileName);
	}
}
