/*
 * Data source contract: setup from a profile, existence checks, lookups as a collection or a
 * reader, and permission checks per classifier.
 */
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
{
	public interface IProvider
	{
		void Init(string configProfileName, object parameters);
		bool Exist(IRequest request, object context);
		ICollection<IDataItem> LookUp(IRequest request, object context);
		IItemReader<IDataItem> LookUpReader( IRequest request, object context);
		bool CheckPermission(object context, string classifierName);
	}
}
