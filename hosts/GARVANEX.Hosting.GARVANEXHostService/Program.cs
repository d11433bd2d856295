using System.ServiceProcess;
using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.GARVANEXHostService
{
    /// <summary>
    /// The server host as a service: it serves the configuration that the client hosts download.
    /// </summary>
    internal sealed class Program : ServiceBase
    {
        private static void Main()
        {
            Run(new Program());
        }

        protected override void OnStart(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.ConfigService).Start(args, this);
        }

        private bool _stopped;

        protected override void OnStop()
        {
            // Under mono-service a stop asked from inside (ServiceBase.Stop) runs OnStop and leaves the process,
            // whose SIGTERM runs OnStop again: the host is stopped once.
            if (!_stopped)
            {
                _stopped = true;
                PhysicalHostStarter.Instance.Stop();
            }
        }
    }
}
