/*
 * Compares two data items by an ordered list of sort criteria. It fetches each property value
 * through Utils.GetDataItemValue with the property's declared type name and compares the values
 * through CompareValue.Compare. The first criterion whose values differ decides the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// DataItemComparer
  /// </summary>
  public class DataItemComparer: IComparer<IDataItem>
  {
    private List<ISortOrder> _lst;
    private IDictionary<string, string> _types;

    /// <summary>
    /// Конструктор
    /// </summary>
    public DataItemComparer(IEnumerable<ISortOrder> sorts, IDictionary<string, string> types)
    {
      // Empty inputs are rejected like null, and both are reported as ArgumentNullException.
      if (sorts == null || sorts.Count() == 0) { throw new ArgumentNullException("sorts"); }
      if (types == null || types.Count() == 0) { throw new ArgumentNullException("types"); }
      _types = types;
      _lst = new List<ISortOrder>(sorts);
      // The criteria are copied and sorted with the default comparer of ISortOrder, so their
      // priority comes from that comparison rather than from the order passed in.
      _lst.Sort();
    }

    /// <summary>
    /// Compare
    /// </summary>
    public int Compare(IDataItem x, IDataItem y)
    {
      int ret = 0;
      string valueType;
      object x1, y1;
      foreach (ISortOrder t in _lst)
      {
        // Every sort property must have an entry in types; otherwise the dictionary indexer throws
        // KeyNotFoundException.
        valueType = _types[t.PropertyName];
        x1 = Utils.GetDataItemValue(x, t.PropertyName, valueType);
        y1 = Utils.GetDataItemValue(y, t.PropertyName, valueType);
        switch (t.Direction)
        {
          case SortOrderDirection.Ascending:
            ret = CompareValue.Compare(x1, y1, valueType);
            break;
          case SortOrderDirection.Descending:
            // Descending negates the result: where the ascending comparison gives 1, this gives
            // -1.
            ret = -1 * CompareValue.Compare(x1, y1, valueType);
            break;
          // Unknown directions count as equal, so the next criterion decides.
          default:
            ret = 0;
            break;
        }
        // For example, when sorting by Name ascending, then Date descending, two items with equal
        // names fall through to the Date comparison.
        if (ret != 0)
        {
          break;
        }
      }
      return ret;
    }
  }
}
