/*
 * Event argument and handler types for reader events over typed records; the argument class
 * carries no data.
 */
namespace CommonComponents.Dal
{
	using System;
	using System.Data.SqlClient;

	public class ReaderEventArgs<TTypedRecord> : EventArgs
		where TTypedRecord : BaseResultRecord
	{
	}

	public delegate void ReaderHandler<TTypedRecord>(object sender, ReaderEventArgs<TTypedRecord> e)
		where TTypedRecord : BaseResultRecord;
}
