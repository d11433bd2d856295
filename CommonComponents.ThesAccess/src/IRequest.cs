/*
 * Describes a query: a classifier, a record limit, and read-only filters, fetch fields and sorts.
 */
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
{
	public interface IRequest
	{
		string ClassifierName
			{
			get; set;
			}

		int MaxRecordCount
			{
			get; set;
			}

		IEnumerable<IFilter> Filters
			{
			get;
			}

		IEnumerable<string> FetchFields
			{
			get;
			}

		IEnumerable<ISortOrder> Sorts
			{
			get;
			}
	}
}
