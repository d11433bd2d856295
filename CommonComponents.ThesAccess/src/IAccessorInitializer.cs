/*
 * Lets an object set up its own state from a data item.
 */
namespace CommonComponents.ThesAccess
{
	public interface IAccessorInitializer
	{
		void Init(IDataItem row);
	}
}
