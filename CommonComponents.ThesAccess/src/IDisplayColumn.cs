/*
 * Describes one display column: its property name, that property's type name and a caption.
 */
using System;

namespace CommonComponents.ThesAccess
{
	public interface IDisplayColumn : ICloneable
	{
		string PropertyName { get; set; }
		string PropertyType { get; set; }
		string ColumnCaption { get; set; }
	}
}
