/*
 * Holds a collection of data items together with the columns to display for them, and exposes the
 * item count and the first item. The constructor requires both collections, and Items can be
 * replaced later through its setter.
 */
using System;
using System.Collections.Generic;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  ///<summary>
  ///DataItemFetch
  ///</summary>
  public class DataItemFetch : IFetch<IDataItem>, IDisplayColumnList
  {
    private ICollection<IDataItem> _fetch;

    ///<summary>
    /// Элементы последовательности
    ///</summary>
    public ICollection<IDataItem> Items
    {
      get { return _fetch; }
      set { _fetch = value; }
    }

    /// <summary>
    /// Число элементов в коллекции
    /// </summary>
    public int RecordCount
    {
      // Reads the count of whatever collection Items holds at the moment.
      get { return _fetch.Count; }
    }

    /// <summary>
    /// Возвращает первый элемент
    /// </summary>
    public IDataItem First()
    {
      IDataItem result = null;
      IEnumerator<IDataItem> t = _fetch.GetEnumerator();
      // Only the first element of the enumeration is taken; an empty collection gives null.
      if (t.MoveNext())
      {
        result = t.Current;
      }
      else
      {
        result = null;
      }
      return result;
    }

    public ICollection<IDisplayColumn> DisplayColumns
    {
      get { return _displayColumns; }
    }

    private ICollection<IDisplayColumn> _displayColumns;

    public DataItemFetch(ICollection<IDataItem> fetch, ICollection<IDisplayColumn> displayColunms)
    {
      // Both collections must be non-null, but empty collections are accepted.
      if (fetch == null) { throw new ArgumentNullException("fetch"); }
      if (displayColunms == null) { throw new ArgumentNullException("displayColunms"); }
      _fetch = fetch;
      _displayColumns = displayColunms;
    }
  }
}
