/*
 * Registers the navigator's services in a CompositeUI work item. The injected Initialize method
 * stores the work item once, and AddServices then uses it, so injection must happen before
 * AddServices runs. AddServices reuses an existing template engine or adds one, gives it the
 * "navigator" host and a reader for it, then adds an operation engine only if none exists. Last,
 * it always adds the client navigator service.
 */
using System;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Templates;
using CommonComponents.Communication;
using CommonComponents.Templates.Operation.Engine;

namespace CommonComponents.Navigator
{
  public sealed class ClientNavigatorModule: ModuleInit
  {
    WorkItem workItem = null;

    [InjectionMethod]
    public void Initialize(WorkItem workItem)
    {
      // A second call throws, so the stored work item cannot be swapped after injection.
      if (this.workItem != null)
      {
        throw new InvalidOperationException();
      }

      this.workItem = workItem;
    }

    public override void AddServices()
    {
      base.AddServices();

      #region configure the TemplateEngine

      ITemplateEngine templateManager;

      if (workItem.Services.Contains(typeof(ITemplateEngine)))
      {
        templateManager = workItem.Services.Get(typeof(ITemplateEngine),true) as ITemplateEngine;
      }
      else
      {
        templateManager = workItem.Services.AddNew<TemplateEngineBase, ITemplateEngine>();
      }

      // The host is added before the reader is registered; the reader answers CanSupportHost only
      // for this exact host name.
      templateManager.AddHost("navigator");

      templateManager.RegisterReaderInMultipleHost(new NavigatorConnectedReader("npublicator"));
    #endregion

      #region configure the OperationEngine Service

      // An OperationEngineService is added only when no IOperationEngineService is registered, so
      // a service added earlier keeps its place.
      if (workItem.Services.Contains(typeof(IOperationEngineService)))
      {
        IOperationEngineService operationEngine = workItem.Services.Get(typeof(IOperationEngineService), true) as IOperationEngineService;
      }
      else
      {
        workItem.Services.AddNew(typeof(OperationEngineService), typeof(IOperationEngineService));
      }
      
      #endregion

      workItem.Services.AddNew(typeof(ClientNavigatorService), typeof(IClientNavigatorService));
    }
  }
}
