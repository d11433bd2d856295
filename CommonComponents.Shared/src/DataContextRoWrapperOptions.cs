/*
 * Serializable set of flags for data context operations; in a default struct every flag is false.
 */
using System;

namespace CommonComponents.Shared
{
	[Serializable]
	public struct DataContextRoWrapperOptions
	{
		public bool CanAddItem;
		public bool CanRemoveItem;
		public bool CanClear;
		public bool CanCreateChildContext;
		public bool CanChangeItemValue;
	}
}
