/*
 * Pairs a name fixed at construction with a value that starts as null and can be read or replaced
 * later.
 */
namespace CommonComponents.Templates.Operation
{
  public sealed class OutputOperationParameter
  {
    #region Member variables

    private string name;
    private object parameterValue;

    #endregion

    #region Constructors

    public OutputOperationParameter(string name)
    {
      // No null check is made here, and no setter exists, so this name never changes afterwards.
      this.name = name;
    }

    #endregion

    #region Properties

    public string Name
    {
      get
      {
        return this.name;
      }
    }

    public object ParameterValue
    {
      get
      {
        return this.parameterValue;
      }
      set
      {
        // Any object, including null, is stored as given.
        this.parameterValue = value;
      }
    }

    #endregion
  }
}
