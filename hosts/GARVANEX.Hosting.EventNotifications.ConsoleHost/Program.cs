using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.EventNotifications.ConsoleHost
{
    /// <summary>
    /// The notifications subsystem host in a console: its role profile comes from the configuration server.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.SubsystemConsole).Run(args);
        }
    }
}
