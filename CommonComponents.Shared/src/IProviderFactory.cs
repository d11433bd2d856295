/*
 * Creates a provider instance from a provider id string, either untyped or typed.
 */
using System;

namespace CommonComponents.Shared
{
	public interface IProviderFactory
	{
		Object CreateInstance( String providerId );
	}

	public interface IProviderFactory<TProviderType> : IProviderFactory
	{
		new TProviderType CreateInstance( string providerId );
	}
}
