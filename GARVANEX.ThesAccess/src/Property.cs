/*
 * Serializable named value of type T, used as a query parameter. ValueType reports the type name
 * of T, or of its first generic argument, and Clone creates a new Property with the same name and
 * value.
 */
using System;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Набор именованных значений параметров запросов
  /// </summary>
  [Serializable]
  public class Property<T>: IProperty<T>, IProperty, ICloneable
  {
    private string _name;

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private T _value;

    /// <summary>
    /// Property's value
    /// </summary>
    public T Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public string ValueType
    {
      get
      {
        string type;
        Type t = typeof (T);
        if (! t.IsGenericType)
        {
          // A non-generic T gives its plain type name; for example, Property<string> gives
          // "String".
          type = t.Name;
        }
        else
        {
          // A generic T gives its first type argument; for example, Property<int?>
          // (Nullable<Int32>) gives "Int32".
          Type[] ts = t.GetGenericArguments();
          type = ts[0].Name;
        }
        return type;
      }
    }

    ///<summary>
    ///  Полная копия объекта
    ///</summary>
    ///<returns>Копия объекта</returns>
    public object Clone()
    {
      // Value is assigned, not copied, so for a reference-type T the clone and the original share
      // the same value object.
      return new Property<T>(Name, Value);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public Property()
    {
      // The parameterless form leaves Value at default(T) and sets Name to an empty string, not
      // null.
      Name = "";
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">Parameter's name </param>
    /// <param name="value">Parameter's value </param>
    public Property(string name, T value)
    {
      Name = name;
      Value = value;
    }
  }
}
