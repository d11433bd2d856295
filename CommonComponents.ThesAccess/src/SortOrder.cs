/*
 * Holds one sort instruction, a property name and a direction, both settable.
 */
using System;

namespace CommonComponents.ThesAccess
{
	[Serializable]
	public class SortOrder : ISortOrder
	{
		private SortOrderDirection _sortDirection;
		private string _propertyName;

		public SortOrderDirection Direction
		{
			get { return _sortDirection; }
			set { _sortDirection = value; }
		}

		public string PropertyName
		{
			get { return _propertyName; }
			set { _propertyName = value; }
		}

		/// <summary>
		/// Defaults to an empty property name and the zero direction None.
		/// </summary>
		public SortOrder() : this(string.Empty, SortOrderDirection.None)
		{}

		public SortOrder(string propertyName, SortOrderDirection direction)
		{
			_propertyName	= propertyName;
			_sortDirection	= direction;
		}
	}
}
