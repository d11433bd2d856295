/*
 * Describes a host engine: its setup, parent engine, published services and current stage. It also
 * loads, unloads and reloads child hosts. The internal extension adds the policy container and the
 * application host, which Host reads through its static field.
 */
using System.Collections.Generic;
using CommonComponents.Shared;
namespace CommonComponents.GenericHost
{
    public interface IHostEngineService
    {
        HostEngineSetup EngineSetup { get; }
        IHostEngineService ParentHostEngine { get; }
        IPublishedServices HostPublishedServices { get; }
        HostEngineServiceStage CurrentStage { get; }
        IHostEngineService LoadChildHost(HostEngineSetup hostSetup);
        void UnloadChildHost(IHostEngineService childHostEngine);
        void UnloadChildHost(IHostEngineService childHostEngine,bool unloadDomain);
        IHostEngineService ReloadChildHost(IHostEngineService childHostEngine);
        ICollection<IHostEngineService> GetChildHostEngines();
    }
    internal interface IInnerHostEngineService:IHostEngineService
    {
        IPolicyContainer PolicyContainer { get; }
        IApplicationHost AppHost { get; }
    }
}
