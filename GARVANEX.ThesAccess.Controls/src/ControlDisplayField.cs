/*
 * Describes one displayed classifier property as a column: property name, caption, width and
 * caption source, all settable and serializable.
 */
using System;

namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Отображаемое поле классификатора: свойство, заголовок колонки, ширина и источник заголовка
  /// </summary>
  [Serializable]
  public class ControlDisplayField {
    /// <summary>
    /// Keeps each argument unchecked; null strings and any width, including zero or negative, are
    /// stored as given.
    /// </summary>
    public ControlDisplayField(string propertyName, string columnCaption, int columnWidth, CaptionSource columnCaptionSource) {
      PropertyName = propertyName;
      ColumnCaption = columnCaption;
      ColumnWidth = columnWidth;
      ColumnCaptionSource = columnCaptionSource;
    }

    public string PropertyName { get; set; }

    public string ColumnCaption { get; set; }

    public int ColumnWidth { get; set; }

    public CaptionSource ColumnCaptionSource { get; set; }
  }
}
