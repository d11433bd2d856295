/*
 * Exposes an application host's service collection and its name-and-type status info.
 */
using CommonComponents.Instrumentation;
namespace CommonComponents.GenericHost
{
    public interface IApplicationHost
    {
        IServiceCollection Services { get; }
        ApplicationHostInfo CurrentStatusInfo { get; }
    }
}
