/*
 * Describes a fetch result: its items, a record count and the first item.
 */
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
{
	public interface IFetch<T>
	{
		ICollection<T> Items {get;set;}
		int RecordCount { get; }

		T First();
	}
}
