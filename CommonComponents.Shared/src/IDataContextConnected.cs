/*
 * Lets an object attach to a data context, with TryConnect returning success as a bool, and detach
 * again.
 */
namespace CommonComponents.Shared
{
	public interface IDataContextConnected
	{
		bool CanConnect { get; }
		bool IsConnected { get; }
		bool TryConnect( IDataContext context );
		void Disconnect();
	}
}
