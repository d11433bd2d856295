/*
 * Pairs a property name with the direction to sort it by.
 */
namespace CommonComponents.ThesAccess
{
	public interface ISortOrder
	{
		SortOrderDirection	Direction	{get; set;}
		string				PropertyName {get; set;}
	}
}
