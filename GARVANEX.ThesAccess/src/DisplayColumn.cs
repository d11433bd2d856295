/*
 * A column shown in a fetch, holding a property name, its type name and a caption. Clone returns a
 * new column with the same three strings, so changing the copy's properties leaves the original
 * unchanged.
 */
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Отображаемый столбец выборки: свойство, его тип и заголовок
  /// </summary>
  public class DisplayColumn : IDisplayColumn
  {
    public string PropertyName { get; set; }

    public string PropertyType { get; set; }

    public string ColumnCaption { get; set; }

    public DisplayColumn(string propertyName, string propertyType, string columnCaption)
    {
      PropertyName = propertyName;
      PropertyType = propertyType;
      ColumnCaption = columnCaption;
    }

    public object Clone()
    {
      return new DisplayColumn(PropertyName, PropertyType, ColumnCaption);
    }
  }
}
