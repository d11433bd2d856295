using System;

namespace CommonComponents.ThesAccess
{
	[Serializable]
	public enum SortOrderDirection
	{
		/// <summary>
		/// None means no direction was chosen, the value of a default SortOrder.
		/// </summary>
		None = 0,
		Asc = 1,
		Desc = 2,
		// Names that GARVANEX.ThesAccess.Controls and GARVANEX.ThesAccess use for the same directions.
		Ascending = Asc,
		ASC = Asc,
		Descending = Desc,
		DESC = Desc
	}
}
