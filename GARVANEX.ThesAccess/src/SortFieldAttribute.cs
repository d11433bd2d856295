/*
 * Attribute placed on interfaces to name a field and a sort direction. It can be applied several
 * times to one interface, giving one sort criterion per use, and it is not inherited by derived
 * interfaces. Both values are fixed in the constructor and read back through FieldName and
 * SortDirection.
 */
using System;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Пользовательский атрибут SortFieldAttribute
  /// </summary>
  [Serializable]
  [AttributeUsage(AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
  public sealed class SortFieldAttribute : Attribute
  {
    /// <summary>
    /// Имя поля
    /// </summary>
    private string _fieldName;

    /// <summary>
    /// Направление сортировки
    /// </summary>
    private SortOrderDirection _sortDirection;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="fieldName">Имя поля</param>
    /// <param name="direction">Направление сортировки</param>
    public SortFieldAttribute(string fieldName, SortOrderDirection direction)
    {
      // The field name is stored without a check, so null or empty names pass through to whatever
      // reads the attribute.
      _fieldName = fieldName;
      _sortDirection = direction;
    }

    /// <summary>
    /// Имя поля для сортировки
    /// </summary>
    public string FieldName
    {
      get { return _fieldName; }
    }

    /// <summary>
    /// Направление
    /// </summary>
    public SortOrderDirection SortDirection
    {
      get { return _sortDirection; }
    }
  }
}
