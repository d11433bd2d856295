/*
 * Holds one classifier property's name, its type as a string and its column caption; all three are
 * set only by the constructor and cannot change afterwards.
 */
namespace GARVANEX.ThesAccess.Controls.Designtime {
  /// <summary>
  /// Описание свойства классификатора из конфигурации: имя, тип, заголовок
  /// </summary>
  internal class ClassifierPropertyDesc {
    public ClassifierPropertyDesc(string propertyName, string propertyType, string columnCaption) {
      PropertyName = propertyName;
      PropertyType = propertyType;
      ColumnCaption = columnCaption;
    }

    public string PropertyName { get; private set; }

    public string PropertyType { get; private set; }

    public string ColumnCaption { get; private set; }
  }
}
