// Stand-in for Infragistics.Win conditions: ICondition, OperatorCondition, ConditionValueAppearance
// (an appearance chosen by the value it is shown for) and the IEditorDataFilter editor hook.
using System;
using System.Collections.Generic;

namespace Infragistics.Win
{
    public interface ICondition
    {
        bool Matches(object value);
    }

    /// <summary>
    /// An empty interface in this stub, unlike Infragistics, whose IEditorDataFilter declares a
    /// Convert method that editors call to turn values into display text and back.
    /// </summary>
    public interface IEditorDataFilter
    {
    }

    public class OperatorCondition : ICondition
    {
        private readonly ConditionOperator op;
        private readonly object compareValue;
        private readonly bool caseSensitive;

        public OperatorCondition(ConditionOperator op, object compareValue, bool caseSensitive)
        {
            this.op = op;
            this.compareValue = compareValue;
            this.caseSensitive = caseSensitive;
        }

        public bool Matches(object value)
        {
            bool equal = value is string && compareValue is string && !caseSensitive
                ? string.Equals((string)value, (string)compareValue, StringComparison.OrdinalIgnoreCase)
                : object.Equals(value, compareValue) || (value != null && compareValue != null && value.ToString() == compareValue.ToString());
            // Only Equals is told apart here, and every other operator gives the negated equality,
            // unlike Infragistics, which evaluates each operator (greater than, like and so on) on
            // its own.
            return op == ConditionOperator.Equals ? equal : !equal;
        }
    }

    public class ConditionValueAppearance
    {
        private readonly List<KeyValuePair<ICondition, Appearance>> items = new List<KeyValuePair<ICondition, Appearance>>();

        public void Add(ICondition condition, Appearance appearance)
        {
            items.Add(new KeyValuePair<ICondition, Appearance>(condition, appearance));
        }

        // The appearance of the first condition that the value meets, or null.
        public Appearance GetAppearance(object value)
        {
            foreach (KeyValuePair<ICondition, Appearance> item in items)
                if (item.Key.Matches(value)) return item.Value;
            return null;
        }
    }
}
