/*
 * Lets engine code reach a command's internal steps from outside it: creating its SqlCommand,
 * binding and unbinding it, setting and reading the affected-row count, getting its cache, and
 * creating its result record.
 */
namespace CommonComponents.Dal
{
	using System.Data.SqlClient;

	/// <summary>
	/// Interface provides access to the <see cref="DalObjectConnector"/>.
	/// </summary>
	public interface IDalObjectConnector
	{
		SqlCommand CreateCommandInternal(BaseDalCommand dalCommand);
		void BindInternal(BaseDalCommand dalCommand, SqlCommand command);
		void UnbindInternal(BaseDalCommand dalCommand, SqlCommand command);
		void SetRecordsAffectedInternal(BaseDalCommand dalCommand, int count);
		int GetRecordsAffectedInternal(BaseDalCommand dalCommand);
		BaseDalCommandCache CommandCacheInternal(BaseDalCommand dalCommand);
		
		/// <summary>
		/// With a CallbackReader, MakeRead loops Read(), stops when ReadRecord returns false, and
		/// increments RowNum per accepted row.
		/// </summary>
		void MakeRead<TTypedRecord>(IDalReader<TTypedRecord> clReader, TTypedRecord recordView)
			where TTypedRecord : BaseResultRecord;
		TResultRecord CreateResultRecordInternal<TResultRecord>(BaseResultsetDalCommand<TResultRecord> dalCommand)
			where TResultRecord : BaseResultRecord;
	}
}
