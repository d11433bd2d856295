using System;
using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.DevelopmentConsoleHost
{
    /// <summary>
    /// The development host: it runs the client's child hosts in this process, with the profiles of the
    /// configuration server's folder, and exits when their run ends.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.Development).Run(args);
        }
    }
}
