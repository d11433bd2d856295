using System;
using CommonComponents.ThesAccess;
using System.ComponentModel;

namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Свойства элемента управления вида комбинированное поле со списком
  /// </summary>
  public class ThessAccessPropertiesDropDown : ThessAccessProperties {
    private string _displayMember;
    private string _dataMember;
    private IDataItem _selectedRow;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ThessAccessPropertiesDropDown() : base() { }

    /// <summary>
    /// Конструктор копирует заходные значения из исходного объекта</br>
    /// source         - объект-источник начальных значений
    /// </summary>
    /// <param name="source"></param>
    public ThessAccessPropertiesDropDown(ThessAccessPropertiesDropDown source) : base(source) {
      if (source == null) {
        throw new ArgumentNullException("source");
      }
      // The selected row is not copied; a copy starts with no selection.
      _displayMember = source._displayMember;
      _dataMember = source._dataMember;
    }
    
    /// <summary>
    /// Свойство, значение которого отображается в элементе управления параллельно со значением кода (идентификатора)
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string DisplayMember { get { return _displayMember; } set { _displayMember = value; } }

    /// <summary>Выбранная запись</summary>
    [System.ComponentModel.Browsable(false)]
    public IDataItem SelectedRow {
      // Every read returns a new clone, so changing the returned record does not change the
      // selection.
      get { return _selectedRow == null ? null : (IDataItem)_selectedRow.Clone(); }
      set { _selectedRow = value; }
    }

    /// <summary>Выбранная запись классификатора в корректном типе, используя для этого Accessor</summary>
    /// <typeparam name="T">Тип Accessor-а</typeparam>
    /// <returns>Выбранная в элементе управления запись</returns>
    [System.ComponentModel.Browsable(false)]
    public T GetSelectedRow<T, TM>() where TM : T, IAccessorInitializer, new() {
      if (_selectedRow == null) {
        return default(T);
      }
      TM accessor = new TM();
      accessor.Init(_selectedRow);
      return (T)accessor;
    }
  }
}
