/*
 * Holds an inclusive range of int IDs from Min to Min plus a length, using checked arithmetic so
 * that overflow throws instead of wrapping.
 */
using System;

namespace CommonComponents.Instrumentation {
    public struct IdInterval {
        private int _min;
        private int _max;

        public IdInterval(int min, int intervalLength) {
            _min = min;
            _max = checked(min + intervalLength);
        }

        public int Min {
            get { return _min; }
        }

        public int Max {
            get { return _max; }
        }

        /// <summary>
        /// On the range 10 to 15, Shift(3) returns 13, while Shift(6) gives 16, which is past Max
        /// and throws.
        /// </summary>
        public int Shift(int num) {
            if (checked(_min + num) > _max)
                throw new ArgumentOutOfRangeException();
            return checked(_min + num);
        }

        /// <summary>
        /// The next range starts one past Max, so the range 10 to 15 with NextInterval(5) becomes
        /// 16 to 21.
        /// </summary>
        public IdInterval NextInterval(int intervalLength) {
            return new IdInterval(Max + 1, intervalLength);
        }
    }
}
