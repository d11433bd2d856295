namespace GARVANEX.Instrumentation.Service.Formatters
{
  /// <summary>
  /// Shows whether an XML expression selects an attribute value or an element value.
  /// </summary>
  enum XmlExpressionType
  {
    /// <summary>
    /// Выбираем значение аттрибута
    /// </summary>
    Attribute,
    /// <summary>
    /// Выбираем значение элемента
    /// </summary>
    Element
  }
}
