/*
 * Named, typed value held in a data context, which is itself a policy, together with a read-only
 * view of the item.
 */
using System;

namespace CommonComponents.Shared
{
	public interface IDataContextItem : IPolicy
	{
		string Name { get; }
		Type ItemType { get; }
		object ItemValue { get; set; }
		bool IsReadOnly { get; }
		IDataContextItem ReadOnly { get; }
	}
}
