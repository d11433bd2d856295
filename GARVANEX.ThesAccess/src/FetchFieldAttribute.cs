using System;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Пользовательский атрибут FetchFieldAttribute -- поле, возвращаемое запросом
  /// </summary>
  [Serializable]
  [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
  public sealed class FetchFieldAttribute : Attribute
  {
    private string _fieldName;

    public FetchFieldAttribute(string fieldName)
    {
      _fieldName = fieldName;
    }

    /// <summary>
    /// Имя поля
    /// </summary>
    public string FieldName
    {
      get { return _fieldName; }
    }
  }
}
