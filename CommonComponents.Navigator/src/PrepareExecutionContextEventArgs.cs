/*
 * Event arguments that hand a non-null data context to handlers that prepare execution, together
 * with the delegate type those handlers use.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
  public class PrepareExecutionContextEventArgs : EventArgs
  {
    private IDataContext context;

    /// <summary>
    /// A null context throws, so ExecutionContext is never null.
    /// </summary>
    public PrepareExecutionContextEventArgs(IDataContext context)
    {
      if (context == null)
      {
        throw new ArgumentNullException("context");
      }

      this.context = context;
    }

    public IDataContext ExecutionContext
    {
      get { return context; }
    }
  }

  public delegate void PrepareExecutionContextHandler(object sender, PrepareExecutionContextEventArgs e);
}
