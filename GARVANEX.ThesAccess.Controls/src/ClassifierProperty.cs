/*
 * Describes one named field of a classifier record as a typed, bindable property, so list controls
 * can show it under a display name. Values are read from and written to the component, which must
 * be an IDataItem, through the field name given at construction.
 */
using System;
using CommonComponents.ThesAccess;
using System.ComponentModel;

namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Поле для отображения в элементе управления
  /// </summary>
  public class ClassifierProperty<T> : PropertyDescriptor {
    private string _propertyName;
    private string _displayName = null;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="propertyName">Имя поля (свойства) справочника</param>
    /// <param name="displayName">Отображаемое имя поля</param>
    public ClassifierProperty(string propertyName, string displayName)
      : base(propertyName, new Attribute[0]) {
      if (string.IsNullOrEmpty(propertyName)) {
        throw new ArgumentNullException("propertyName");
      }
      _propertyName = propertyName;
      // An empty or null display name falls back to the field name, so ("Code", null) is shown as
      // "Code".
      _displayName = !string.IsNullOrEmpty(displayName) ? displayName : propertyName;
    }

    public override Type PropertyType {
      get { return typeof(T); }
    }

    public override Type ComponentType {
      get { return null; }
    }

    public override bool IsReadOnly {
      get { return true; }
    }

    public override bool CanResetValue(object component) {
      return false;
    }

    public override object GetValue(object component) {
      // A component that is not an IDataItem makes this cast throw InvalidCastException.
      IDataItem dataItem = (IDataItem)component;
      return dataItem.GetValue<T>(_propertyName);
    }

    public override void SetValue(object component, object value) {
      // Writes through the named entry of PropertyLists, which must be an IProperty<T>, and value
      // must be a T.
      IDataItem dataItem = (IDataItem)component;
      ((IProperty<T>)dataItem.PropertyLists[_propertyName]).Value = (T)value;
    }

    public override bool ShouldSerializeValue(object component) {
      return false;
    }

    public override void ResetValue(object component) {

    }

    public override string DisplayName {
      get { return _displayName; }
    }
  }
}
