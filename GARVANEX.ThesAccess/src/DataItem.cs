using System;
using System.Collections.Generic;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Properties;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Запись классификатора: идентификатор и именованные свойства (передается между клиентом и сервером)
  /// </summary>
  [Serializable]
  public class DataItem : IDataItem
  {
    public long ID { get; set; }

    public IDictionary<string, IProperty> PropertyLists { get; set; }

    public DataItem()
    {
      PropertyLists = new Dictionary<string, IProperty>();
    }

    /// <summary>
    /// Значение свойства; default(T), если значения нет
    /// </summary>
    public T GetValue<T>(string name)
    {
      object value = GetValue(name);
      return value == null || value is DBNull ? default(T) : (T)value;
    }

    /// <summary>
    /// Значение свойства; DBNull, если свойство не определено
    /// </summary>
    public object GetValue(string name)
    {
      IProperty property;
      if (!PropertyLists.TryGetValue(name, out property))
      {
        return DBNull.Value;
      }
      return property.GetType().GetProperty("Value").GetValue(property, null);
    }

    public object Clone()
    {
      return CloneSpecial(PropertyLists.Keys);
    }

    /// <summary>
    /// Копия с указанными свойствами (все свойства, если список не задан)
    /// </summary>
    public IDataItem CloneSpecial(IEnumerable<string> clonableFields)
    {
      DataItem result = new DataItem { ID = ID };
      foreach (string field in clonableFields ?? PropertyLists.Keys)
      {
        IProperty property;
        if (!PropertyLists.TryGetValue(field, out property))
        {
          throw new InvalidOperationException(string.Format(Resource.ClonablePropertyNotFound, field, ID));
        }
        result.PropertyLists.Add(field, (IProperty)property.Clone());
      }
      return result;
    }
  }
}
