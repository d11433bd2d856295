/*
 * Named, enumerable store of items that can form a tree: each context exposes its parent and can
 * create named children, optionally with the parent hidden. Items are added, removed, tested and
 * fetched by name or by item. Overloads that take localOnly separate a lookup kept to this context
 * from one that may go further, and the overloads without it leave that choice to the
 * implementation. TryGetItem pairs with GetItem for callers that expect a name may be missing.
 */
using System.Collections.Generic;

namespace CommonComponents.Shared
{
	public interface IDataContext : IEnumerable<IDataContextItem>
	{
		string Name { get; }
		bool HideParentContext { get; }
		IDataContext ParentContext { get; }
		IDataContext CreateChildContext( string name );
		IDataContext CreateChildContext( string name, bool hideParentContext );

		int Count { get; }
		void Clear();
		bool IsReadOnly { get; }

		void Add( IDataContextItem item );
		bool Remove( IDataContextItem item );
		bool Remove( string name );

		bool Contains( string name );
		bool Contains( string name, bool localOnly );
		bool Contains( IDataContextItem item, bool localOnly );

		IDataContextItem GetItem( string name );
		IDataContextItem GetItem( string name, bool localOnly );
		bool TryGetItem( string name, out IDataContextItem item );
		bool TryGetItem( string name, bool localOnly, out IDataContextItem item );

		ICollection<IDataContextItem> Collection { get; }

		bool IsDisposed { get; }
	}
}
