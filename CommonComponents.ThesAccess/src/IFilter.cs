/*
 * Splits a filter into an untyped description and a generic part that carries the value.
 */
using System;

namespace CommonComponents.ThesAccess
{
	public interface IFilter
	{
		ConditionType Condition {get; set;}
		string PropertyName {get; set;}
		string ValueType {get;}
	}

	public interface IFilter<T> : IFilter
	{
		T Value { get; set; }
	}
}
