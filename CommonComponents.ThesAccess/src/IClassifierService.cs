/*
 * Defines classifier lookups that return a whole fetch or a reader; the typed overloads need a TM
 * that can be created with new() and filled through Init.
 */
namespace CommonComponents.ThesAccess
{
	public interface IClassifierService
	{
		bool Exist(IRequest request, object context);
		IFetch<T> LookUp<T, TM>(IRequest request, object context)
				where TM : T, IAccessorInitializer, new();
		IFetch<IDataItem> LookUp(IRequest request, object context);

		IItemReader<T> LookUpReader<T, TM>(IRequest request, object context)
				where TM : T, IAccessorInitializer, new();
		IItemReader<IDataItem> LookUpReader(IRequest request, object context);
	}
}
