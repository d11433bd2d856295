/*
 * Immutable description of one field: its property name, property type, index flag and optional
 * caption. The values are validated and set only in the constructor, and the two-argument form
 * sets no index flag and no caption. Caption falls back to the property name when no caption was
 * given.
 */
using System;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Описывает поле
  /// </summary>
  class FieldDescription
  {
    /// <summary>
    /// Имя свойства
    /// </summary>
    public string PropertyName
    {
      get;
      private set;
    }

    /// <summary>
    /// Тип свойства
    /// </summary>
    public Type PropertyType
    {
      get;
      private set;
    }

    /// <summary>
    /// Заголовок
    /// </summary>
    private string _caption;

    /// <summary>
    /// Индексное поле или нет
    /// </summary>
    public bool Index
    {
      get;
      private set;
    }

    /// <summary>
    /// Конструктор по умолчанию
    /// </summary>
    /// <param name="propertyName">Имя свойства поля</param>
    /// <param name="propertyType">Тип свойства поля</param>
    public FieldDescription(string propertyName, Type propertyType) : this(propertyName, propertyType, false, null)
    {
    }

    /// <summary>
    /// Расширенный конструктор
    /// </summary>
    /// <param name="propertyName">Имя свойства поля</param>
    /// <param name="propertyType">Тип свойства поля</param>
    /// <param name="isIndex">Индексное поле или нет</param>
    public FieldDescription(string propertyName, Type propertyType, bool isIndex, string caption)
    {
      // Empty names are rejected like null, and both are reported as ArgumentNullException.
      if (String.IsNullOrEmpty(propertyName))
      {
        throw new ArgumentNullException("propertyName");
      }

      if (propertyType == null)
      {
        throw new ArgumentNullException("propertyType");
      }

      PropertyName = propertyName;
      PropertyType = propertyType;
      Index = isIndex;
      _caption = caption;
    }

    /// <summary>
    /// Заголовок
    /// </summary>
    public string Caption
    {
      get
      {
        // Null and empty captions both fall back to the name; for example, new
        // FieldDescription("Code", typeof(string)) reports Caption "Code", while an explicit "Item
        // code" is returned as it is.
        if (String.IsNullOrEmpty(_caption))
        {
          return PropertyName;
        }
        else
        {
          return _caption;
        }
      }
    }
  }
}
