namespace CommonComponents.Dal
{
	/// <summary>
	/// The interface provides work of the Dal Engine with the template base object.
	/// </summary>
	public interface IDalEngineQueryTmptService
	{
		/// <summary>
		/// Runs a resultset command with untyped records, read by a PrimaryResultReader.
		/// </summary>
		int Execute(BaseResultsetDalCommand<BaseResultRecord> command, PrimaryResultReader clReader);

		/// <summary>
		/// As above, but over the connection with the given name.
		/// </summary>
		int Execute(string connectionName, BaseResultsetDalCommand<BaseResultRecord> command, PrimaryResultReader clReader);
	}
}
