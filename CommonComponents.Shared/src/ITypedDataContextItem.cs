/*
 * Data context item whose value and read-only view are typed as TItem.
 */
namespace CommonComponents.Shared
{
	public interface ITypedDataContextItem<TItem> : IDataContextItem
	{
		new TItem ContextItemValue { get; set; }
		new ITypedDataContextItem<TItem> TypedReadOnly { get; }
	}
}
