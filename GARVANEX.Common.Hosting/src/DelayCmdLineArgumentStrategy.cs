using System.Threading;
using CommonComponents.Shared;
using GARVANEX.Common.Configuration;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Стратегия обработки командной строки, позволяющая временно приостановить выполнение хоста согласно аргументу --delay.
    /// </summary>
    public class DelayCmdLineArgumentStrategy
    {
        // Имя аргумента командной строки, задающего задержку.
        private const string CmdLineArgumentName = "delay";

        /// <summary>
        ///   Приостанавливает поток согласно заданному интервалу в аргументах командной строки.
        /// </summary>
        /// <param name = "context">Контекст.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void Delay(IStrategyContext context)
        {
            // A missing or non-numeric --delay value skips the delay entirely.
            string delayString = ConfigurationManager.GetCommandLineArgValue(CmdLineArgumentName);
            int delayValue;
            if (int.TryParse(delayString, out delayValue))
            {
                // The value is in milliseconds and blocks the initializing thread. A negative
                // value other than -1 throws, and -1 sleeps forever.
                Thread.Sleep(delayValue);
            }
        }
    }
}
