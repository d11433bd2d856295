/*
 * Collects objects that need recovery, triggers recovery on request and reports how many it holds.
 */
namespace CommonComponents.Shared
{
	public interface IRecoveryStack
	{
		void Add( IRequiresRecovery recovery );
		void ExecuteRecovery();
		int Count { get; }
	}
}
