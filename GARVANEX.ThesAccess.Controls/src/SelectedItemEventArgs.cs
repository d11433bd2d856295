using System;
using System.Collections.Generic;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Аргументы события выбора объекта классификатора
  /// </summary>
  public class SelectedItemEventArgs : EventArgs {
    /// <summary>
    /// Holds the caller's collection itself, without copying it; it may be null.
    /// </summary>
    private ICollection<IDataItem> _items;
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="items">Выбранные объекты классификатора.</param>
    public SelectedItemEventArgs(ICollection<IDataItem> items) {
      _items = items;
    }

    /// <summary>
    /// Выбранные объекты классификатора.
    /// </summary>
    public ICollection<IDataItem> Items {
      get { return _items; }
      set { _items = value; }
    }
  }
}
