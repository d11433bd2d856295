/*
 * Keeps one provider collection per provider type. A collection can be fetched (with a create
 * flag), tested for, or removed, and removal reports its outcome as a bool.
 */
using System;

namespace CommonComponents.Shared
{
	public interface IProviderService
	{
		IProviderCollection GetCollection( Type providerType, bool create );
		IProviderCollection<TProvider> GetCollection<TProvider>( bool create ) where TProvider : class;
		bool ContainsCollection( Type providerType );
		bool ContainsCollection<TProvider>();
		bool RemoveCollection( Type providerType );
		bool RemoveCollection<TProvider>();
	}
}
