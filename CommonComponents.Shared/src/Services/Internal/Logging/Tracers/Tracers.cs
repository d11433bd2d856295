// LogWriter.cs imports this namespace; nothing in it is used yet.
namespace CommonComponents.Shared.Services.Internal.Logging.Tracers
{
}
