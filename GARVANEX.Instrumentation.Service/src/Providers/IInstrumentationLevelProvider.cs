/*
 * Declares a contract exposing one read-only InstrumentationLevel value, with no setter.
 */
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service.Providers
{
    public interface IInstrumentationLevelProvider
    {
        InstrumentationLevel Level { get; }
    }
}
