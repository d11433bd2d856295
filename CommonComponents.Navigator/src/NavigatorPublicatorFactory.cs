/*
 * Lazily creates one INavigatorContract and caches it as a service of the root work item, so later
 * calls return the same contract. To create it, the factory uses IClientContextService to
 * initialize a default context named contextName, builds an object factory from that context, and
 * creates the contract.
 */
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

      // An empty name is also rejected, still with ArgumentNullException.
      if (string.IsNullOrEmpty(contextName))
      {
        throw new ArgumentNullException("contextName");
      }

      this.contextName = contextName;

      // Only the root work item is kept, so all factories under one root share the cached contract
      // and the lock on it.
      this.workItem = workitem.RootWorkItem;
    }

    #region INavigatorPublicatorFactory Members

    public object GetPublicator()
    {
      INavigatorContract serviceContract = workItem.Services.Get<INavigatorContract>(false);

      // The fast path reads without the lock; the check is repeated inside a lock on the shared root
      // work item, so only one contract is created and added.
      if (serviceContract == null) {
        lock (workItem) {
          serviceContract = workItem.Services.Get<INavigatorContract>(false);
          if (serviceContract != null) {
            return serviceContract;
          }

          // The true argument requires IClientContextService to be registered on the root work
          // item.
          IClientContextService clientContextService = workItem.Services.Get<IClientContextService>(true);

          ClientContext context = clientContextService.InitializeDefaultContext(contextName);

          IObjectFactory factory = clientContextService.CreateFactory(context);

          serviceContract = factory.Create<INavigatorContract>();

          // Caching the contract here makes the unlocked lookup above succeed on every later call.
          workItem.Services.Add<INavigatorContract>(serviceContract);
        }
      }

      return serviceContract;
    }

    #endregion
  }
}
