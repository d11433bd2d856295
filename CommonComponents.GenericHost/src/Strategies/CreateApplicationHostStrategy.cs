/*
 * Before an application host is built up, creates it from the host engine's setup. It loads the
 * configured assembly into the setup's host domain with its evidence and finds the named type. It
 * checks that the type implements IApplicationHost, then registers the instance as a service and
 * hands it to the strategy context.
 */
using System;
using System.Security.Policy;
using CommonComponents.GenericHost;
using CommonComponents.Shared;
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.Strategies
{
    public class CreateApplicationHostStrategy : StrategyBase
    {
        #region Handlers

        [PreHandler("ApplicationHost.BuildUp")]
        public void PreBuildUp(IStrategyContext context)
        {
            IHostEngineService hostEngine = GetHostEngine(context);
            IServiceCollection serviceCollection = GetServiceCollection(context);

            HostEngineSetup engineSetup = hostEngine.EngineSetup;
            System.Reflection.AssemblyName hostAssemblyName = new System.Reflection.AssemblyName(engineSetup.HostTypeAssembly);
            System.Reflection.Assembly hostAssembly = engineSetup.HostDomain.Load(hostAssemblyName, engineSetup.HostEvidence);
            // The lookup is case-sensitive and throws if the type is missing.
            Type typeOfHostClass = hostAssembly.GetType(engineSetup.HostType, true, false);

            if (!typeof(IApplicationHost).IsAssignableFrom(typeOfHostClass))
            {
                throw new InvalidOperationException();
            }

            // The host type needs a constructor that takes the host engine and the service
            // collection, in that order.
            IApplicationHost appHost = (IApplicationHost)Activator.CreateInstance(typeOfHostClass, hostEngine, serviceCollection);
            serviceCollection.Add(appHost);
            context.Existing = appHost;
        }

        #endregion
    }
}
