using System;
using System.Threading;
using CommonComponents.Shared;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Стратегия, функциональность которой заключается в том, что
    /// в отдельном потоке начинается блокирующее считывание из консоли
    /// </summary>
    public partial class SetWaitForConsoleReadLineStrategy
    {
        /// <summary>
        /// Поток ожидания в отдельном потоке
        /// </summary>
        private static Thread _waitingThread;

        /// <summary>
        /// Метод, запускающий ожидание ввода из консоли
        /// в другом потоке
        /// </summary>
        [PreHandler("ApplicationHost.Initialize")]
        public void SetWaitThread(IStrategyContext context)
        {
            // The thread is a background thread so a pending Console.ReadLine does not keep the
            // process alive after the host stops.
            _waitingThread = new Thread(WaitingThread);
            _waitingThread.IsBackground = true;
            _waitingThread.Start();
        }

        /// <summary>
        /// Метод вызывающий ожидание ввода из консоли
        /// запускается в другом потоке
        /// </summary>
        private static void WaitingThread()
        {
            Console.WriteLine("Waiting...");
            // Blocks until a line is read, usually Enter; stdin closing also returns and stops the
            // host.
            Console.ReadLine();
            HostStopWaitHandle.Set();
        }
    }
}
