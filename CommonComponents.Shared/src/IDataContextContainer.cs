/*
 * Exposes the data context that an object holds internally.
 */
namespace CommonComponents.Shared
{
	public interface IDataContextContainer
	{
		IDataContext InternalContext { get; }
	}
}
