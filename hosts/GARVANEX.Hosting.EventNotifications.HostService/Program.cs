using System.ServiceProcess;
using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.EventNotifications.HostService
{
    /// <summary>
    /// The notifications subsystem host as a service: its role profile comes from the configuration server.
    /// </summary>
    internal sealed class Program : ServiceBase
    {
        private static void Main()
        {
            Run(new Program());
        }

        protected override void OnStart(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.SubsystemService).Start(args, this);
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
