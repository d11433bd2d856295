/*
 * Hands out increasing long values shared across the process. GetNext atomically increments the
 * counter of a single lazily created instance, so concurrent callers each get a distinct value,
 * starting at 1.
 */
using System.Threading;

namespace CommonComponents.Instrumentation.Library
{
    /// <summary>
    /// Represents unique sequence, balanced across multithreading
    /// </summary>
    public class Sequence
    {
        private long _lastValue = 0;

        private static Sequence _curentSequence = null;

        private Sequence()
        {
        }

        public static long GetNext()
        {
            return Interlocked.Increment(ref CurrentSequence._lastValue);
        }

        private static Sequence CurrentSequence
        {
            get 
            {
                if (_curentSequence != null)
                {
                    return _curentSequence;
                }

                // If several threads race here, only the first instance is published and the
                // others are discarded, so every caller increments the same counter.
                Interlocked.CompareExchange(ref _curentSequence, new Sequence(), null);
                return _curentSequence;
            }
        }
    }
}
