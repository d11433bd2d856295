/*
 * Connection-scoped counterpart of IDalEngineService: each Execute overload takes a connection
 * name first, and result-set commands deliver rows through either a CallbackReader subclass or a
 * CallbackReaderHandler delegate.
 */
namespace CommonComponents.Dal
{
	using System.Collections.ObjectModel;
	using System.Data.SqlClient;

	/// <summary>
	/// The interface provides access to the Dal Object logic.
	/// </summary>
	public interface IDalEngineMultyConnService
	{
		/// <summary>
		/// Returns the named connections available for the given DAL object.
		/// </summary>
		ReadOnlyCollection<DalItemConnection> GetAdvancedConnections(ReadOnlyDalObjectName objectName);
		int Execute(string connectionName, BaseDalCommand command);
		int Execute<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReader<TResultRecord> reader)
			where TResultRecord : BaseResultRecord;
		int Execute<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReaderHandler<TResultRecord> callback)
			where TResultRecord : BaseResultRecord;
	}
}
