/*
 * Lists the comparisons a filter can apply, with None as the zero default. Aliases share one
 * numeric value, so they compare equal, but turning a value back into text may give any of its
 * names.
 */
using System;

namespace CommonComponents.ThesAccess
{
	[Serializable]
	public enum ConditionType
	{
		None = 0,
		Equal = 1,
		More = 2,
		Less = 3,
		MoreOrEqual = 4,
		LessOrEqual = 5,
		In = 6,
		Like = 7,
		IsNull = 8,
		IsNotNull = 9,
		NotEqualsTo = 10,
		// Names that GARVANEX.ThesAccess.Controls and GARVANEX.ThesAccess use for the same conditions.
		Equals = Equal,
		GreaterThan = More,
		LessThan = Less,
		GreaterThanEqualTo = MoreOrEqual,
		MoreOrEqualTo = MoreOrEqual,
		LessThanEqualTo = LessOrEqual,
		LessOrEqualTo = LessOrEqual,
		CollectionIn = In,
		ContainedIn = In,
		InValues = In,
		Null = IsNull,
		NullVal = IsNull,
		NotNull = IsNotNull,
		NotNullVal = IsNotNull
	}
}
