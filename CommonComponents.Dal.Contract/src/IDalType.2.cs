/*
 * Implemented by DalString, DalInt64 and siblings, whose BindValue is null while IsDefault is
 * true.
 */
namespace CommonComponents.Dal
{
	using System.Data.SqlTypes;

	public interface IDalType : INullable
	{
		bool IsDefault
		{
			get;
			set;
		}
		string Name
		{
			get;
		}
		object BindValue
		{
			get;
			set;
		}
	}
}
