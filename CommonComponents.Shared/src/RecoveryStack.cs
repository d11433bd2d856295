/*
 * Collects recovery actions under a lock and, on request, runs and discards them all. The stack is
 * empty afterwards, so a second call does nothing.
 */
using System.Collections.Generic;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Recovery actions of one chain run; they are run last-in first-out when the run fails.
    /// </summary>
    public sealed class RecoveryStack : IRecoveryStack
    {
        private readonly Stack<IRequiresRecovery> recoveries = new Stack<IRequiresRecovery>();

        public void Add(IRequiresRecovery recovery)
        {
            if (recovery == null)
                throw new System.ArgumentNullException("recovery");
            lock (recoveries)
            {
                recoveries.Push(recovery);
            }
        }

        public void ExecuteRecovery()
        {
            lock (recoveries)
            {
                while (recoveries.Count > 0)
                {
                    // Each action is popped before Recover runs, so one that throws is not run
                    // again and the actions below it stay on the stack.
                    recoveries.Pop().Recover();
                }
            }
        }

        public int Count
        {
            get { return recoveries.Count; }
        }
    }
}
