using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Navigator
{
  /// <summary>
  /// The value gives how many operand values a criterion takes; the byte underlying type keeps
  /// values in 0..255.
  /// </summary>
  public enum OperandValueTypes : byte
  {
    /// <summary>
    /// The criteria doesnt need a value
    /// </summary>
    None = 0,
    /// <summary>
    /// The criteria need only one value
    /// </summary>
    SingleValue = 1,
    /// <summary>
    /// The criteria needs two values
    /// </summary>
    DualValue = 2,
    /// <summary>
    /// The criteria needs multiple values
    /// </summary>
    MultiValue = 3
  }

  public enum ExportFormats
  {
    Excel, PDF
  }

  public enum SearchDirectionEnum
  {
    Down,
    Up,
    All,
  }

  public enum SearchContentEnum
  {
    AnyPartOfField,
    WholeField,
    StartOfField,
  }
}
