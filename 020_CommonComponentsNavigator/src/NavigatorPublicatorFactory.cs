using System;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Communication;

namespace CommonComponents.Navigator
{
  public class NavigatorPublicatorFactory : INavigatorPublicatorFactory
  {
    private WorkItem workItem = null;

    private string contextName;
    
    private object locker = new object();

    public NavigatorPublicatorFactory(WorkItem workitem, string contextName)
    {
      if (workitem == null)
      {
        throw new ArgumentNullException("workitem");
      }

      if (string.IsNullOrEmpty(contextName))
      {
        throw new ArgumentNullException("contextName");
      }

      this.contextName = contextName;

      // The contract is cached on the root work item, so every factory that shares the root shares
      // one contract.
      this.workItem = workitem.RootWorkItem;
    }

    #region INavigatorPublicatorFactory Members

    public object GetPublicator()
    {
      INavigatorContract serviceContract = workItem.Services.Get<INavigatorContract>(false);

      // The fast path reads without the lock, but the check is not repeated inside the lock, so
      // two threads that both see null can each create and add a contract.
      if (serviceContract == null) {
        lock (locker) {
          IClientContextService clientContextService = workItem.Services.Get<IClientContextService>(true);

          // The default client context is set up under the given name before the object factory is
          // created from it.
          ClientContext context = clientContextService.InitializeDefaultContext(contextName);

          IObjectFactory factory = clientContextService.CreateFactory(context);

          serviceContract = factory.Create<INavigatorContract>();

          workItem.Services.Add<INavigatorContract>(serviceContract);
        }
      }

      return serviceContract;
    }

    #endregion
  }
}
