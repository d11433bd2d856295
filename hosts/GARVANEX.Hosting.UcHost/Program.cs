using System;
using GARVANEX.Common.Hosting;

namespace GARVANEX.Hosting.UcHost
{
    /// <summary>
    /// The client: it loads its role profile from the configuration server and runs the child hosts it lists.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            new PhysicalHostStarter(PhysicalHostType.Client).Run(args);
        }
    }
}
