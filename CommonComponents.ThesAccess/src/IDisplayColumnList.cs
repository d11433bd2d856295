/*
 * Exposes a collection of display column definitions through a getter only.
 */
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
{
	public interface IDisplayColumnList
	{
		ICollection<IDisplayColumn> DisplayColumns { get; }
	}
}
