using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.GARVANEXConsoleHost
{
    /// <summary>
    /// The server host in a console: it serves the configuration that the client hosts download.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.ConfigConsole).Run(args);
        }
    }
}
