/*
 * Holds one filter condition: a property name, a comparison and a typed value, all settable. The
 * parameterless constructor gives an empty name, None and default(T).
 */
using System;

namespace CommonComponents.ThesAccess
{
	[Serializable]
	public class Filter<T> : IFilter<T>
	{
		private ConditionType _condition;
		private string _propertyName;
		private T _value;


		public Filter() : this(string.Empty, ConditionType.None, default(T))
		{ }

		public Filter(string propertyName, ConditionType condtion, T value)
		{
			_propertyName = propertyName;
			_condition = condtion;
			_value = value;
		}

		public ConditionType Condition
		{
			get { return _condition; }
			set { _condition = value; }
		}

		public string PropertyName
		{
			get { return _propertyName; }
			set { _propertyName = value; }
		}

		/// <summary>
		/// Gives the short type name without its namespace, e.g. "Int32" for Filter&lt;int&gt;.
		/// </summary>
		public string ValueType
		{
			get { return typeof(T).Name; }
		}

		public T Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
