/*
 * Internal command hooks: build, bind and unbind its SqlCommand, hold the affected-row count, and
 * expose its cache.
 */
namespace CommonComponents.Dal
{
	using System.Data.SqlClient;

	internal interface IInternalDalCommand
	{
		SqlCommand CreateCommandInternal();

		void BindInternal(SqlCommand command);

		void UnbindInternal(SqlCommand command);

		int RecordsAffectedInternal
		{
			get;
			set;
		}

		BaseDalCommandCache CommandCacheInternal
		{
			get;
		}
	}
}
