namespace CommonComponents.Dal
{
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections.Generic;

	/// <summary>
	/// The interface provides execute the command over DAL.
	/// </summary>
	public interface IDalEngineDataSetService
	{
		/// <summary>
		/// Returns an int result and loads the rows of one command into a table.
		/// </summary>
		int Execute(BaseDalCommand command, out DataTable resultTable);
		/// <summary>
		/// Runs several commands and collects their results into one data set.
		/// </summary>
		int Execute(List<BaseDalCommand> commands, out DataSet result);
	}
}
