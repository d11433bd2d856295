using System;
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

        protected override void OnStop()
        {
            PhysicalHostStarter.Instance.Stop();
            // Under mono-service a stop asked from inside (ServiceBase.Stop) runs OnStop but leaves the process,
            // and a later SIGTERM would call OnStop again: the first stop ends the process.
            Environment.Exit(0);
        }
    }
}
