/*
 * Compares classifier property values after converting both to the type named by a type
 * description. The second overload turns that comparison into the result of a filter condition.
 */
using System;
using System.Collections;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Сравнение значений свойств записей классификатора (null меньше любого значения)
  /// </summary>
  public static class CompareValue
  {
    public static int Compare(object x, object y, string type)
    {
      if (x == null || y == null)
      {
        // Null counts as less than any value: (null, 5) gives 0 - 1 = -1, (5, null) gives 1, and
        // two nulls give 0.
        return (x == null ? 0 : 1) - (y == null ? 0 : 1);
      }
      Type valueType = Utils.ConvertTypeDescriptionToTypeObject(type);
      return Comparer.Default.Compare(Convert.ChangeType(x, valueType), Convert.ChangeType(y, valueType));
    }

    /// <summary>
    /// Проверяет условие фильтра для значения свойства
    /// </summary>
    public static bool Compare(object value, ConditionType condition, object filterValue, string type)
    {
      // The property value is the left side, so More means the value is greater than the filter
      // value. A null value never passes More: it gives -1 against a value and 0 against null.
      int result = Compare(value, filterValue, type);
      switch (condition)
      {
        case ConditionType.Equal:
          return result == 0;
        case ConditionType.NotEqualsTo:
          return result != 0;
        case ConditionType.More:
          return result > 0;
        case ConditionType.Less:
          return result < 0;
        case ConditionType.MoreOrEqual:
          return result >= 0;
        case ConditionType.LessOrEqual:
          return result <= 0;
        default:
          throw new InvalidOperationException(string.Format(Properties.Resource.SqlOperatorIsNotSupported, condition));
      }
    }
  }
}
