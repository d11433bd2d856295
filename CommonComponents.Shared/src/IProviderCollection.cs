/*
 * Keyed collection of providers for one provider type, which also exposes a version number, a lock
 * object and read-only and removed states. Providers can be added as ready objects, as types to
 * instantiate, as on-demand types or factories, or through provider containers. One key can be
 * marked as the default. The generic interface narrows these members to TProvider and adds lookup
 * by predicate.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IProviderCollection : IEnumerable
	{
		System.Type ProviderType
		{
			get;
		}
		int Count
		{
			get;
		}
		long Version
		{
			get;
		}
		bool IsReadOnly
		{
			get;
		}
		bool IsRemoved
		{
			get;
		}
		object LockObject
		{
			get;
		}
		void AddContainer( IProviderContainer container );
		void Add( string key, object provider );
		/// <summary>
		/// AddNew takes a type where Add takes an instance; the AddOnDemand overloads take a type,
		/// a factory, or a parameterized factory supplied together with its data value.
		/// </summary>
		void AddNew( string key, Type providerType );
		void AddOnDemand( string key, Type providerType );
		void AddOnDemand( string key, FactoryHandler factoryHandler );
		void AddOnDemand( string key, ParameterizedFactoryHandler factoryHandler, object data );
		void Remove( string key );
		void Clear();
		object Get( string key );
		bool TryGet( string key, out object provider );
		System.Collections.IEnumerable GetAll();
		ICollection<string> GetKeys();
		bool Contains( string key );
		void SetDefaultKey( string key );
		void ClearDefaultKey();
		string GetDefaultKey();
		object GetDefault();
		bool TryGetDefault( out object provider );
		/// <summary>
		/// SetIsReadOnly takes no argument, so the contract offers no way to make the collection
		/// writable again.
		/// </summary>
		void SetIsReadOnly();
	}

	public interface IProviderCollection<TProvider> : IProviderCollection, IEnumerable<TProvider>
			where TProvider : class
	{
		new void AddContainer( IProviderContainer<TProvider> container );
		void Add( string key, TProvider provider );
		void AddNew<TProviderType>( string key );
		void AddOnDemand<TProviderType>( string key );
		void AddOnDemand( string key, FactoryHandler<TProvider> factoryHandler );
		void AddOnDemand<TData>( string key, ParameterizedFactoryHandler<TProvider, TData> factoryHandler, TData data );
		TProvider Get( string key );
		bool TryGet( string key, out TProvider provider );
		new IEnumerable<TProvider> GetAll();
		/// <summary>
		/// Returns the key and provider pairs that match the predicate, as a collection.
		/// </summary>
		ICollection<KeyValuePair<string, TProvider>> Get( Predicate<KeyValuePair<string, TProvider>> predicate );
		TProvider GetDefault();
		bool TryGetDefault( out TProvider provider );
	}
}
