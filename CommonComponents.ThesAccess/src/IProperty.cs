/*
 * Describes a named, cloneable property; the generic form adds a typed value.
 */
using System;

namespace CommonComponents.ThesAccess
{
	public interface IProperty : ICloneable
	{
		string Name {get; set;}
		string ValueType {get;}
	}

	public interface IProperty<T> : IProperty, ICloneable
	{
		T Value {get; set;}
	}
}
