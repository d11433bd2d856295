using System;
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

        protected override void OnStop()
        {
            PhysicalHostStarter.Instance.Stop();
            // Under mono-service a stop asked from inside (ServiceBase.Stop) runs OnStop but leaves the process,
            // and a later SIGTERM would call OnStop again: the first stop ends the process.
            Environment.Exit(0);
        }
    }
}
