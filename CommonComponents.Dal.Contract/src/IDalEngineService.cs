namespace CommonComponents.Dal
{
	/// <summary>
	/// The interface provides execute the command over DAL object.
	/// </summary>
	public interface IDalEngineService
	{
		/// <summary>
		/// Runs a command that returns no rows and returns an int result.
		/// </summary>
		int Execute(BaseDalCommand command);

		/// <summary>
		/// Rows are passed to the reader's ReadRecord until it returns false.
		/// </summary>
		int Execute<TResultRecord>(BaseResultsetDalCommand<TResultRecord> command, CallbackReader<TResultRecord> reader)
			where TResultRecord : BaseResultRecord;
		/// <summary>
		/// Rows are passed to the delegate until it returns false.
		/// </summary>
		int Execute<TResultRecord>(BaseResultsetDalCommand<TResultRecord> command, CallbackReaderHandler<TResultRecord> callback)
			where TResultRecord : BaseResultRecord;
	}
}
