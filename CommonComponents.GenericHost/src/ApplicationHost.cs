namespace CommonComponents.GenericHost
{
    /// <summary>
    /// The standard application host: an <see cref="AbstractHost"/> whose Run runs the loaded
    /// IServerModuleRun modules.
    /// </summary>
    public class ApplicationHost : AbstractHost
    {
        public ApplicationHost(IHostEngineService hostEngine, IServiceCollection services)
            : base(hostEngine, services)
        {
        }
    }
}
